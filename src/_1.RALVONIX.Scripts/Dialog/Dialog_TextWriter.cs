/*
 * Drives one dialog text box. A tagged dialog string is placed in str_TextToWrite.
 * CheckTxtFunction then strips every recognised tag from it and applies that tag's effect to the
 * text effector, the box scaler, the NPC held by the scaler, or global singletons. After that,
 * Update reveals the cleaned string one character at a time. Typing state lives in b_isTyping and
 * b_isTypingEnd, shared by Update, SetText_TypingEffect, SetText_OnceAtAll and InitWriter, so the
 * tag pass must finish before typing starts or tag text would be typed out. Stop, save and ending
 * tags schedule private methods with Invoke by name, so those method names must not change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Needs _Effector and _Scaler assigned before use, because nearly every method, including
/// OnDisable through InitWriter, dereferences them without a null check.
/// </summary>
public class Dialog_TextWriter : MonoBehaviour
{
	#region Data
	public Dialog_TextEffector _Effector;
	public Dialog_TextBoxScaler _Scaler;

	/// <summary>
	/// Only keeps SetText_TypingEffect from marking the text finished. Characters keep being
	/// appended while it is set, so the box stays in the typing state until UnBlockTyping clears
	/// it.
	/// </summary>
	public bool b_BlockedTyping; // 타자기 효과 막기.
	public bool b_isName; // 이름 란인가?

	public bool b_isTyping; // 타자기 효과가 실행중인가
	public bool b_isTypingEnd; // 타자기 효과가 끝났는가
	public float f_StartTime; // 스폰 후 딜레이
	/// <summary>
	/// Seconds the timer must strictly exceed before the next character appears. With 0.05 and
	/// 0.016 s frames, the timer reaches 0.064 on the fourth frame, so about one character per four
	/// frames. InitWriter sets it to 0, which gives one character per frame.
	/// </summary>
	public float f_TypingSpeed; // 타이핑 속도 (한글자마다 딜레이)
	public float f_TypingSpeedTimer; // 타이핑 속도 타이머 (한글자마다 딜레이)

	/// <summary>
	/// Both values are passed to PlayTextSound together with the count of characters typed so far.
	/// </summary>
	public bool b_AudiobyNPC;
	public int n_AudioInterval;

	[Header("시작 글")]
	public string str_TextToWrite; // 출력할 텍스트 최초.
	[Header("변환된 글")]
	public string str_TextAfterWritten; // 출력된 텍스트 전체
	/// <summary>
	/// Index of the next character in str_TextToWrite, which also equals the number already typed.
	/// </summary>
	public int n_CurrentText; // 출력되고 있는 글자, 포문돌리는 카운팅,

	public char[] tmpTextToHashTag;
	private GameObject tmpEmoticonObj;
	private int n_TmpSaveStartPos;


	/// <summary>
	/// Read only by SetFontAsset_Base to pick the bold font. The colour chosen in InitWriter
	/// follows b_isName instead, so a name box needs both set.
	/// </summary>
	public bool isName;
	#endregion

	/// <summary>
	/// Asks FontManager for the normal or bold font matching the language currently set in
	/// OptionManager.
	/// </summary>
	public void SetFontAsset_Base() // 폰트 설정 및 언어에 따른 변환.
	{
		if (!isName)
		{
			_Effector.TxtMeshPro.font = Singleton<FontManager>.Instance.GetNormalFontSDF(Singleton<OptionManager>.Instance.langType);
		}
		else
		{
			_Effector.TxtMeshPro.font = Singleton<FontManager>.Instance.GetBoldFontSDF(Singleton<OptionManager>.Instance.langType);
		}
	}


	/// <summary>
	/// Resets the writer so a box that is shown again starts empty rather than continuing the old
	/// text.
	/// </summary>
	private void OnDisable() // 텍스트 박스 닫히먄 초기화.
	{
		InitWriter();
	}


	#region 초기화하기

	/// <summary>
	/// Clears the mesh text, both strings and the character counter. Returns the effector to effect
	/// 0 and font size 7, with black text when b_isName is set and white otherwise.
	/// f_TypingSpeedTimer, b_BlockedTyping and any pending Invoke are left as they are.
	/// </summary>
	public void InitWriter() // 초기화
	{
		b_isTyping = false;
		b_isTypingEnd = false;
		n_CurrentText = 0;
		_Effector.TxtMeshPro.text = string.Empty;
		str_TextToWrite = string.Empty;
		str_TextAfterWritten = string.Empty;
		_Effector.ChangeEffect(0);
		f_TypingSpeed = 0f;
		if (b_isName)
		{
			_Effector.TxtMeshPro.color = Color.black;
		}
		else
		{
			_Effector.TxtMeshPro.color = Color.white;
		}

		_Effector.TxtMeshPro.fontSize = 7;
	}

	#endregion

	/// <summary>
	/// The timer only grows while typing is unfinished, and SetText_TypingEffect runs every frame
	/// while b_isTyping is set. Once the end branch clears b_isTyping, both stop.
	/// </summary>
	private void Update()
	{
		if (b_isTyping && !b_isTypingEnd) // 타이핑 중이며 타이핑이 안끝났다면
		{
			f_TypingSpeedTimer += Time.deltaTime;
		}

		if (b_isTyping)
		{
			SetText_TypingEffect();
		}
	}

	public void BlockTyping() // 타자기 효과 방해
	{
		b_BlockedTyping = true;
	}

	public void UnBlockTyping() // 타자기 효과 해제
	{
		b_BlockedTyping = false;
	}

	#region 텍스트 박스 출력 구현 함수

	/// <summary>
	/// Skips the typewriter: shows the whole str_TextToWrite at once and marks typing finished.
	/// Cancelling the scheduled UnBlockTyping and clearing the block right away keeps a stop tag's
	/// delayed call from firing later. n_CurrentText and str_TextAfterWritten keep their partial
	/// values.
	/// </summary>
	public void SetText_OnceAtAll()
	{
		b_isTyping = false;
		b_isTypingEnd = true;
		_Effector.TxtMeshPro.text = str_TextToWrite;
		CancelInvoke("UnBlockTyping");
		UnBlockTyping();
	}

	/// <summary>
	/// Each tick that passes the timer check adds exactly one character. For "Hi": the first tick
	/// shows "H" with n_CurrentText 1, the second shows "Hi" with 2. The next tick finds 2 equal to
	/// the length and ends, so finishing takes one more interval after the last character.
	/// </summary>
	public void SetText_TypingEffect() // 타자기 효과 구현, Update 문에서 구현
	{
		if (!b_isTypingEnd && f_TypingSpeedTimer > f_TypingSpeed) // 타이핑이 끝나지 않았으며 타자기 효과 때문에 기다리는 중이라면
		{
			if (n_CurrentText < str_TextToWrite.Length) // 출력되어야할 글자가 길이보다 작다면 // 이제 한자씩 출력
			{
				str_TextAfterWritten += str_TextToWrite[n_CurrentText]; // 출력되어야할 글자 중에 현재 칸을 누적하여 추가
				_Effector.TxtMeshPro.text = str_TextAfterWritten; // 해당 출력되어야할 글자를 텍스트 메시프로에 출력

				f_TypingSpeedTimer = 0f; // 타자기 기다림 타이머를 리셋
				n_CurrentText++; // 다음 글자로 넘어가기 위해서 글씨를 카운팅
				// Called after the increment, so the sound routine receives the count including
				// the character just added.
				_Effector.PlayTextSound(n_AudioInterval, n_CurrentText, b_AudiobyNPC); // 텍스트 사운드 실행함수


			}
			else if (!b_BlockedTyping) // 출력되어야할 텍스트가 다 출력되었다면
			{
				b_isTyping = false; // 타이핑은 끝났다.
				b_isTypingEnd = true; // 타이핑이 끝났다고 알림

				f_TypingSpeedTimer = 0f; // 타자기 기다림 타이머를 리셋
						
			}
		}
	}

	/// <summary>
	/// Only raises the flag. n_CurrentText and str_TextAfterWritten are reset only by InitWriter,
	/// so a new text started without it would continue from the old counter and append to the old
	/// string.
	/// </summary>
	public void StartSetText_TypingEffect() // 타이핑 시작 함수
	{
		b_isTyping = true; 	
	}
	#endregion

	#region 텍스트 함수 확인 및 해당 기능 실행 함수.

	/// <summary>
	/// Walks each list of the shared Dialog_EffectLibrary in a fixed order. For every entry whose
	/// non-empty tag occurs in str_TextToWrite, it removes all copies of that tag and applies the
	/// entry. Several matching entries, even from different lists, all apply, so shared effector
	/// fields such as f_StartTime or str_looptype end with the last matching entry's values. "/n",
	/// "-1", "&lt;BlockSkip&gt;", "&lt;GoToEnding&gt;" and "&lt;Shop&gt;" are matched as literals
	/// instead of through the library.
	/// </summary>
	public void CheckTxtFunction()
	{
		Dialog_EffectLibrary lib = Singleton<Dialog_EffectLibrary>.Instance;

		if (lib.lib_Shake.Length > 0) // 셰이킹 기능
		{
			for (int x = 0; x < lib.lib_Shake.Length; x++)
			{
				if (lib.lib_Shake[x].str_ShakeName != null)
				{
					// The empty check matters because Contains with an empty string is true for
					// any text, and Replace throws ArgumentException when the old value is empty.
					if (lib.lib_Shake[x].str_ShakeName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_Shake[x].str_ShakeName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_Shake[x].str_ShakeName, string.Empty);
							_Effector.f_ShakeSpeed = lib.lib_Shake[x].f_ShakeSpeed;
							// Convert.ToInt32 turns the entry's enum into its underlying number,
							// which selects the effect in ChangeEffect.
							_Effector.ChangeEffect(Convert.ToInt32(lib.lib_Shake[x].e_Shaketype));
							_Effector.str_looptype = lib.lib_Shake[x].e_Looptype.ToString();
							_Effector.f_StartTime = lib.lib_Shake[x].f_StartTime;
							_Effector.f_EndTime = lib.lib_Shake[x].f_EndTime;
							_Effector.f_DelayTime = lib.lib_Shake[x].f_DelayTime;

							// Turning the effector off and on makes Unity run its OnDisable and
							// then OnEnable handlers after the new values are assigned.
							_Effector.enabled = false;
							_Effector.enabled = true;
						}
					}
				}
			}
		}

		if (lib.lib_UpDown.Length > 0) // 업다운 기능
		{
			for (int y = 0; y < lib.lib_UpDown.Length; y++)
			{
				if (lib.lib_UpDown[y].str_UpDownName != null)
				{
					if (lib.lib_UpDown[y].str_UpDownName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_UpDown[y].str_UpDownName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_UpDown[y].str_UpDownName, string.Empty);
							_Effector.f_MoveUpDownSpeed = lib.lib_UpDown[y].f_MoveUpDownSpeed;
							_Effector.ChangeEffect(Convert.ToInt32(lib.lib_UpDown[y].e_UpDowntype));
							_Effector.str_looptype = lib.lib_UpDown[y].e_Looptype.ToString();
							_Effector.f_StartTime = lib.lib_UpDown[y].f_StartTime;
							_Effector.f_EndTime = lib.lib_UpDown[y].f_EndTime;
							_Effector.f_DelayTime = lib.lib_UpDown[y].f_DelayTime;

							_Effector.enabled = false;
							_Effector.enabled = true;
						}
					}
				}
			}
		}

		if (lib.lib_Scale.Length > 0) // 스케일링 효과
		{
			for (int z = 0; z < lib.lib_Scale.Length; z++)
			{
				if (lib.lib_Scale[z].str_ScaleName != null)
				{
					if (lib.lib_Scale[z].str_ScaleName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_Scale[z].str_ScaleName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_Scale[z].str_ScaleName, string.Empty);
							_Effector.v_ShakeScaleAmount = lib.lib_Scale[z].v_ScaleAmount;
							_Effector.ChangeEffect(Convert.ToInt32(lib.lib_Scale[z].e_Scaletype));
							_Effector.str_looptype = lib.lib_Scale[z].e_Looptype.ToString();
							_Effector.f_StartTime = lib.lib_Scale[z].f_StartTime;
							_Effector.f_EndTime = lib.lib_Scale[z].f_EndTime;
							_Effector.f_DelayTime = lib.lib_Scale[z].f_DelayTime;

							_Effector.enabled = false;
							_Effector.enabled = true;
						}
					}
				}
			}
		}

		if (lib.lib_Rotate.Length > 0) // 로테이트 효과
		{
			for (int q = 0; q < lib.lib_Rotate.Length; q++)
			{
				if (lib.lib_Rotate[q].str_RotateName != null)
				{
					if (lib.lib_Rotate[q].str_RotateName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_Rotate[q].str_RotateName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_Rotate[q].str_RotateName, string.Empty);
							_Effector.v_ShakeRotateAngle = lib.lib_Rotate[q].v_RotateAngle;
							_Effector.ChangeEffect(Convert.ToInt32(lib.lib_Rotate[q].e_Rotatetype));
							_Effector.str_looptype = lib.lib_Rotate[q].e_Looptype.ToString();
							_Effector.f_StartTime = lib.lib_Rotate[q].f_StartTime;
							_Effector.f_EndTime = lib.lib_Rotate[q].f_EndTime;
							_Effector.f_DelayTime = lib.lib_Rotate[q].f_DelayTime;

							_Effector.enabled = false;
							_Effector.enabled = true;
						}
					}
				}
			}
		}


		if (lib.lib_TxtSpeed.Length > 0) // 텍스트 타자 속도
		{
			for (int w = 0; w < lib.lib_TxtSpeed.Length; w++)
			{
				if (lib.lib_TxtSpeed[w].str_TxtSpeedName != null)
				{
					if (lib.lib_TxtSpeed[w].str_TxtSpeedName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_TxtSpeed[w].str_TxtSpeedName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_TxtSpeed[w].str_TxtSpeedName, string.Empty);
							// Sets the speed on the writer the effector refers to, not through
							// this object's own field.
							_Effector._writer.f_TypingSpeed = lib.lib_TxtSpeed[w].f_Speed;
							_Effector.enabled = false;
							_Effector.enabled = true;
						}
						else // 만약 텍스트 타자 변경 효과를 발견하지 못했다면, 마지막 텍스트 타자 변경 효과가 현재 타자 속도와 일치하는지 파악, 따라서 만약 일정하다면 꼬리물기해서 지속되는 버그 매꿈.
						{
							// Runs for every entry whose tag is absent. If the current speed
							// equals entry 0's speed, it assigns that same value again and toggles
							// the effector, so with several entries the toggle can repeat within
							// one pass.
							if (_Effector._writer.f_TypingSpeed == lib.lib_TxtSpeed[0].f_Speed)
							{
								_Effector._writer.f_TypingSpeed = lib.lib_TxtSpeed[0].f_Speed;
								_Effector.enabled = false;
								_Effector.enabled = true;
							}
						}
					}
				}
			}
		}

		if (lib.lib_FontSize.Length > 0) // 폰트 사이즈 변경 기능
		{
			for (int e = 0; e < lib.lib_FontSize.Length; e++)
			{
				if (lib.lib_FontSize[e].str_FontSizeName != null)
				{
					if (lib.lib_FontSize[e].str_FontSizeName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_FontSize[e].str_FontSizeName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_FontSize[e].str_FontSizeName, string.Empty);
							_Effector.f_FontSize = lib.lib_FontSize[e].f_FontSize;
							_Effector.FontSize();
							_Effector.enabled = false;
							_Effector.enabled = true;
						}
					}
				}
			}
		}


		 if (lib.lib_Color.Length > 0) // 색상 변경 기능
		{
			for (int r = 0; r < lib.lib_Color.Length; r++)
			{
				if (lib.lib_Color[r].str_ColorName != null)
				{
					if (lib.lib_Color[r].str_ColorName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_Color[r].str_ColorName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_Color[r].str_ColorName, string.Empty);
							_Effector.color_ToChangeColor = lib.lib_Color[r].ColorToChange;
							_Effector.ChangeEffect(Convert.ToInt32(lib.lib_Color[r].e_Colortype));
							_Effector.str_looptype = lib.lib_Color[r].e_Looptype.ToString();
							_Effector.f_StartTime = lib.lib_Color[r].f_StartTime;
							_Effector.f_EndTime = lib.lib_Color[r].f_EndTime;
							_Effector.f_DelayTime = lib.lib_Color[r].f_DelayTime;

							_Effector.enabled = false;
							_Effector.enabled = true;
						}
					}
				}
			}
		}

		 if (lib.lib_Stop.Length > 0) // 정지 기능
		{
			for (int a = 0; a < lib.lib_Stop.Length; a++)
			{
				if (lib.lib_Stop[a].str_StopName != null)
				{
					if (lib.lib_Stop[a].str_StopName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_Stop[a].str_StopName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_Stop[a].str_StopName, string.Empty);

							BlockTyping();

							// The tag is removed before typing, so the pause counts from this pass
							// rather than from the tag's position in the text: typing cannot
							// finish until f_StopTime seconds after now. Several stop tags
							// schedule several unblock calls, and the earliest clears the block.
							Invoke("UnBlockTyping", lib.lib_Stop[a].f_StopTime);
						}
					}
				}
			}
		}

		 // Matches the two characters slash and n, not a newline escape, and reads and writes the
		 // string of the effector's writer. Replace removes every copy, so a text with three "/n"
		 // still adds only one line.
		 if (_Effector._writer.str_TextToWrite.Contains("/n")) // 개행 기능
		{
			_Effector._writer.str_TextToWrite = _Effector._writer.str_TextToWrite.Replace("/n", string.Empty);
			_Scaler.n_Line++;
			_Scaler.b_UseNewLine = true;
			_Scaler.n_LineChangedX = _Scaler.n_CurrentTextBox;
			_Scaler.SetTextBox();

			_Effector.enabled = false;
			_Effector.enabled = true;
		}

		 if (lib.lib_Reset.Length > 0) // 리셋 기능
		{
			for (int x = 0; x < lib.lib_Reset.Length; x++)
			{
				if (lib.lib_Reset[x].str_ResetName != null)
				{
					if (lib.lib_Reset[x].str_ResetName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_Reset[x].str_ResetName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_Reset[x].str_ResetName, string.Empty);
							_Effector.ChangeEffect(Convert.ToInt32(lib.lib_Reset[x].e_ResetType));
							_Effector.f_StartTime = lib.lib_Reset[x].f_StartTime;
							_Effector.f_EndTime = lib.lib_Reset[x].f_EndTime;
							_Effector.f_DelayTime = lib.lib_Reset[x].f_DelayTime;

							_Effector.enabled = false;
							_Effector.enabled = true;
						}
					}
				}
			}
		}

		 if (lib.lib_Select.Length > 0) // 셀렉트 기능
		{
			for (int x = 0; x < lib.lib_Select.Length; x++)
			{
				if (lib.lib_Select[x].str_SelectName != null)
				{
					if (lib.lib_Select[x].str_SelectName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_Select[x].str_SelectName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_Select[x].str_SelectName, string.Empty);

							// Asks the NPC to pool the selection set numbered n_SelectNo.
							_Scaler.CalledNPC.SelectPooling(lib.lib_Select[x].n_SelectNo);

							_Effector.enabled = false;
							_Effector.enabled = true;
						}
					}
				}
			}
		}

		 if (lib.lib_AnimPlay.Length > 0) // 단일 에니메이션 실행
		{
			for (int x = 0; x < lib.lib_AnimPlay.Length; x++)
			{
				if (lib.lib_AnimPlay[x].str_AnimName != null)
				{
					if (lib.lib_AnimPlay[x].str_AnimName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_AnimPlay[x].str_AnimName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_AnimPlay[x].str_AnimName, string.Empty);
							// Passes the list index x, not a value from the entry, so the order of
							// lib_AnimPlay must match the animation numbering on the NPC's
							// effector.
							_Scaler.CalledNPC._Effector.PlayAnim(x);
						}
					}
				}
			}
		}
		 if (lib.lib_AnimPlayOthers.Length > 0) // 복수의 에니메이션 실행
		{
			for (int x = 0; x < lib.lib_AnimPlayOthers.Length; x++)
			{
				if (lib.lib_AnimPlayOthers[x].str_AnimOtherName != null)
				{
					if (lib.lib_AnimPlayOthers[x].str_AnimOtherName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_AnimPlayOthers[x].str_AnimOtherName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_AnimPlayOthers[x].str_AnimOtherName, string.Empty);
							// n_Target picks one controller from OthersController, which then
							// plays the state named by str_AnimToPlay.
							_Scaler.CalledNPC._Effector.OthersController[lib.lib_AnimPlayOthers[x].n_Target].Play(lib.lib_AnimPlayOthers[x].str_AnimToPlay);
						}
					}
				}
			}
		}

		 if (lib.lib_ChangeDefaultAnim.Length > 0) // 기본 애니메이션 체인지
		{
			for (int x = 0; x < lib.lib_ChangeDefaultAnim.Length; x++)
			{
				if (lib.lib_ChangeDefaultAnim[x].str_ChangeAnimName != null)
				{
					if (lib.lib_ChangeDefaultAnim[x].str_ChangeAnimName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_ChangeDefaultAnim[x].str_ChangeAnimName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_ChangeDefaultAnim[x].str_ChangeAnimName, string.Empty);
							_Scaler.CalledNPC._Effector.n_DefaultAnim = lib.lib_ChangeDefaultAnim[x].n_ChangeToAnimNo;
						}
					}
				}
			}
		}

		 if (lib.lib_ChangeProgress.Length > 0) // Npc 스테이터스 체인지
		{
			for (int x = 0; x < lib.lib_ChangeProgress.Length; x++)
			{
				if (lib.lib_ChangeProgress[x].str_ChangeProgressName != null)
				{
					if (lib.lib_ChangeProgress[x].str_ChangeProgressName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_ChangeProgress[x].str_ChangeProgressName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_ChangeProgress[x].str_ChangeProgressName, string.Empty);
							// Only raises a request flag and a target number on the NPC; the NPC
							// acts on them.
							_Scaler.CalledNPC.b_MainProgressChangeRequested = true;
							_Scaler.CalledNPC.n_MainProgressChangeTo = lib.lib_ChangeProgress[x].n_ChangeToProgressNo;
						}
					}
				}
			}
		}

		 if (lib.lib_ChangeNPCProgress.Length > 0) // Npc 프로그레스 체인지
		{
			for (int x = 0; x < lib.lib_ChangeNPCProgress.Length; x++)
			{
				if (lib.lib_ChangeNPCProgress[x].str_ChangeNPCProgressName != null)
				{
					if (lib.lib_ChangeNPCProgress[x].str_ChangeNPCProgressName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_ChangeNPCProgress[x].str_ChangeNPCProgressName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_ChangeNPCProgress[x].str_ChangeNPCProgressName, string.Empty);
							
							// When b_ChangeMyID is set, the request goes to this NPC only if the
							// scaler exists, using Unity's object truth test. Otherwise the
							// request flag is still raised and Manager_NPCProgress changes the NPC
							// named by n_NPCID directly.
							if (lib.lib_ChangeNPCProgress[x].b_ChangeMyID)
							{
								if (_Scaler)
								{
									_Scaler.CalledNPC.b_NPCProgressChangeRequested = true;
									_Scaler.CalledNPC.n_NPCProgressChangeTo = lib.lib_ChangeNPCProgress[x].n_ChangeToProgress;
								}
							}
							else
							{
								_Scaler.CalledNPC.b_NPCProgressChangeRequested = true;
								Singleton<Manager_NPCProgress>.Instance.ChangeNPCProgressbyProgressData(lib.lib_ChangeNPCProgress[x].n_NPCID, lib.lib_ChangeNPCProgress[x].n_ChangeToProgress);
							}

						}
					}
				}
			}
		}

		 if (lib.lib_ChangeSelecterNPCProgress.Length > 0) // Npc 프로그레스 체인지 (셀렉터
		{
			for (int x = 0; x < lib.lib_ChangeSelecterNPCProgress.Length; x++)
			{
				if (lib.lib_ChangeSelecterNPCProgress[x].str_ChangeSelecterNPCProgressName != null)
				{
					if (lib.lib_ChangeSelecterNPCProgress[x].str_ChangeSelecterNPCProgressName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_ChangeSelecterNPCProgress[x].str_ChangeSelecterNPCProgressName))
						{
							// Entries of this list are only stripped from the text; no other
							// action is taken here.
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_ChangeSelecterNPCProgress[x].str_ChangeSelecterNPCProgressName, string.Empty);
							
						}
					}
				}
			}
		}

		 if (lib.lib_NameChange.Length > 0) // Npc 이름 체인지
		{
			for (int x = 0; x < lib.lib_NameChange.Length; x++)
			{
				if (lib.lib_NameChange[x].str_NameChange != null)
				{
					if (lib.lib_NameChange[x].str_NameChange != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_NameChange[x].str_NameChange))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_NameChange[x].str_NameChange, string.Empty);
							_Scaler.CalledNPC.NPCNameChange(lib.lib_NameChange[x].n_NameChangeTo);
						}
					}
				}
			}
		}

		 if (lib.lib_ChangeDialogPos.Length > 0) // 다이얼로그 포지션 체인지
		{
			for (int x = 0; x < lib.lib_ChangeDialogPos.Length; x++)
			{
				if (lib.lib_ChangeDialogPos[x].str_ChangeDialogPosName != null)
				{
					if (lib.lib_ChangeDialogPos[x].str_ChangeDialogPosName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_ChangeDialogPos[x].str_ChangeDialogPosName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_ChangeDialogPos[x].str_ChangeDialogPosName, string.Empty);
							_Scaler.CalledNPC.n_DialogPos = lib.lib_ChangeDialogPos[x].n_Pos;

							// Only the entry at index 1 also calls NPCNameChange(9), so that
							// entry's position in lib_ChangeDialogPos matters.
							if (x == 1)
							{
								_Scaler.CalledNPC.NPCNameChange(9); // 이름 텍스트 칸을 없애는 용도
							}
						}
					}
				}
			}
		}

		if (lib.lib_TalkWithOther.Length > 0) // 다른 NPC 와 교차해서 대화
		{
			for (int x = 0; x < lib.lib_TalkWithOther.Length; x++)
			{
				if (lib.lib_TalkWithOther[x].str_TalkWithOtherName != null)
				{
					if (lib.lib_TalkWithOther[x].str_TalkWithOtherName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_TalkWithOther[x].str_TalkWithOtherName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_TalkWithOther[x].str_TalkWithOtherName, string.Empty);

							_Scaler.CalledNPC.b_TalkToOtherRequested = true;
							_Scaler.CalledNPC.n_TalkToOtherNPC = lib.lib_TalkWithOther[x].n_OtherNPCNo;
						}
					}
				}
			}
		}

		 if (lib.lib_CamSet.Length > 0) // 카메라 변경
		{
			for (int x = 0; x < lib.lib_CamSet.Length; x++)
			{
				if (lib.lib_CamSet[x].str_CamSet != null)
				{
					if (lib.lib_CamSet[x].str_CamSet != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_CamSet[x].str_CamSet))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_CamSet[x].str_CamSet, string.Empty);
							// GetComponent is not checked here, so every NPC using a camera tag
							// needs an NPC_CamController.
							_Scaler.CalledNPC.GetComponent<NPC_CamController>().SetCam(lib.lib_CamSet[x].n_CamNo);
						}
					}
				}
			}
		}

		// Any "-1" in the text, including one meant as dialogue, is removed and marks the scaler
		// blank. In that case the audio tags below are neither played nor stripped, so they remain
		// in the text that gets typed.
		if (str_TextToWrite.Contains("-1"))
		{
			str_TextToWrite = str_TextToWrite.Replace("-1", string.Empty); // 이름 텍스트 박스 밀어내기 기능
			_Scaler.b_isBlank = true;
		}
		else
		{
			if (lib.lib_PlayAudio.Length > 0)  // NPC 오디오 플레이어 구현
			{
				for (int x = 0; x < lib.lib_PlayAudio.Length; x++)
				{
					if (lib.lib_PlayAudio[x].str_AudioPlayName != null)
					{
						if (lib.lib_PlayAudio[x].str_AudioPlayName != string.Empty)
						{
							if (str_TextToWrite.Contains(lib.lib_PlayAudio[x].str_AudioPlayName))
							{
								str_TextToWrite = str_TextToWrite.Replace(lib.lib_PlayAudio[x].str_AudioPlayName, string.Empty);
								// When the NPC lacks an NPC_AudioPlayer, an error is logged but
								// the tag is still removed.
								if (_Scaler.CalledNPC.GetComponent<NPC_AudioPlayer>())
								{
									_Scaler.CalledNPC.GetComponent<NPC_AudioPlayer>().PlayAudio(lib.lib_PlayAudio[x].n_AudioNo, lib.lib_PlayAudio[x].f_Time);
								}
								else Debug.LogError("NPC_AudioPlayer 있는지 확인");
							}
						}
					}
				}
			}
		}

		if (lib.lib_ChangeBGM.Length > 0) // NPC BGM 변경 구현
		{
			for (int x = 0; x < lib.lib_ChangeBGM.Length; x++)
			{
				if (lib.lib_ChangeBGM[x].str_ChangeBGMName != null)
				{
					if (lib.lib_ChangeBGM[x].str_ChangeBGMName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_ChangeBGM[x].str_ChangeBGMName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_ChangeBGM[x].str_ChangeBGMName, string.Empty);
							if (_Scaler.CalledNPC.GetComponent<NPC_BGMChanger>())
							{
								_Scaler.CalledNPC.GetComponent<NPC_BGMChanger>().ChangeBGM(lib.lib_ChangeBGM[x].n_BGMNo, lib.lib_ChangeBGM[x].f_Time);
								// Block calls happen only when the NPC has both NPC_BGMChanger and
								// BGMChangeBlocker; b_BlockBGM and b_BlockAMB are applied
								// independently.
								if (_Scaler.CalledNPC.GetComponent<BGMChangeBlocker>())
								{
									if (lib.lib_ChangeBGM[x].b_BlockBGM) _Scaler.CalledNPC.GetComponent<BGMChangeBlocker>().BlockChangeBGM();
									if (lib.lib_ChangeBGM[x].b_BlockAMB) _Scaler.CalledNPC.GetComponent<BGMChangeBlocker>().BlockChangeAMB();
								}
								else  Debug.LogError("BGMChangeBlocker 있는지 확인");

							}
							else Debug.LogError("NPC_BGMChanger 있는지 확인");
						}
					}
				}
			}
		}

		if (lib.lib_ChangePage.Length > 0) // 페이지 변경
		{
			for (int x = 0; x < lib.lib_ChangePage.Length; x++)
			{
				if (lib.lib_ChangePage[x].str_ChangePageName != null)
				{
					if (lib.lib_ChangePage[x].str_ChangePageName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_ChangePage[x].str_ChangePageName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_ChangePage[x].str_ChangePageName, string.Empty);
							_Scaler.CalledNPC.b_PageChangeRequested = true;
							_Scaler.CalledNPC.n_PageChangeTo = lib.lib_ChangePage[x].n_ChangeToPageNo;
						}
					}
				}
			}
		}

		if (lib.lib_IncreaseStatus.Length > 0) // 스테이터스 변경 구현
		{
			for (int x = 0; x < lib.lib_IncreaseStatus.Length; x++)
			{
				if (lib.lib_IncreaseStatus[x].str_IncreaseStatusName != null)
				{
					if (lib.lib_IncreaseStatus[x].str_IncreaseStatusName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_IncreaseStatus[x].str_IncreaseStatusName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_IncreaseStatus[x].str_IncreaseStatusName, string.Empty);
							if (_Scaler.CalledNPC.GetComponent<NPC_StatusIncreaser>())
							{
								_Scaler.CalledNPC.GetComponent<NPC_StatusIncreaser>().IncreaseStatus(lib.lib_IncreaseStatus[x].n_IncreaseStatusNo);
							}

							// The player's tribute animation plays unless the entry sets
							// b_DontPlayTributeAnim, even when the NPC has no NPC_StatusIncreaser.
							if (!lib.lib_IncreaseStatus[x].b_DontPlayTributeAnim)
							{
								Singleton<PlayerBase>.Instance._Mover.Tribute();
							}

							_Effector.enabled = false;
							_Effector.enabled = true;
						}
					}
				}
			}
		}

		// Tells the NPC to refuse skipping this dialog.
		if (str_TextToWrite.Contains("<BlockSkip>")) // 대화 넘기기 차단 기능 구현
		{
			str_TextToWrite = str_TextToWrite.Replace("<BlockSkip>", string.Empty);
			_Scaler.CalledNPC.BlockSkip();
		}


		if (lib.lib_Save.Length > 0) // 체크포인트 구현
		{
			for (int x = 0; x < lib.lib_Save.Length; x++)
			{
				if (lib.lib_Save[x].str_SaveName != null)
				{
					if (lib.lib_Save[x].str_SaveName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_Save[x].str_SaveName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_Save[x].str_SaveName, string.Empty);
							// Stored before the switch so SaveData, which may run 1.5 s later
							// through Invoke, reads this position. A second save tag in the same
							// pass overwrites it. A save type outside 0 to 3 only stores the
							// position.
							n_TmpSaveStartPos = lib.lib_Save[x].n_StartPos;


							switch (lib.lib_Save[x].n_SaveType)
							{
								case 0: // 수동 저장
									// Manual save: opens the save popup, clears the first-meet
									// flag when the NPC is a tomb, saves at once, then plays the
									// tribute animation and turns on top and bottom masking.
									Singleton<PopUpUICanvas>.Instance.OnSave_Manual();

									if (_Scaler.CalledNPC.b_isTomb) // 만약 무덤 등 처음 만나게 되는 형태의 저장은 1회성으로 점령 만들어주기
									{
										Singleton<Manager_NPCProgress>.Instance.NpcProgress[_Scaler.CalledNPC.n_NPCID].b_isFirstMeet = false;
									}

									SaveData();

									Singleton<PlayerBase>.Instance._Mover.Tribute(); // 저장 에니메이션
									CameraEffectManager.TopBotMaskingOn();
									break;
								case 1: // 자동 초기화 저장
									// Automatic save delayed 1.5 s by method name.
									Invoke("SaveData", 1.5f);
									break;
								case 2: // 체력 초기화 UI 없는 저장 
									// Saves nothing: it plays the tribute animation and, 1.5 s
									// later, EndJustTribute ends it.
									Singleton<PlayerBase>.Instance._Mover.Tribute(); // 부활 에니메이션
									Invoke("EndJustTribute", 1.5f);
									break;
								case 3: // NPC 전용
									// Leaves the save to the NPC by raising its request flag.
									_Scaler.CalledNPC.b_NPCSaveRequested = true;
									break;
							}
						}
					}
				}
			}
		}

		// This list is the only one also checked for null before its length is read.
		if (lib.lib_QuestLine != null && lib.lib_QuestLine.Length > 0) // 퀘스트 라인 변경 추가
		{
			for (int x = 0; x < lib.lib_QuestLine.Length; x++)
			{
				if (lib.lib_QuestLine[x].str_QuestLineName != null)
				{
					if (lib.lib_QuestLine[x].str_QuestLineName != string.Empty)
					{
						if (str_TextToWrite.Contains(lib.lib_QuestLine[x].str_QuestLineName))
						{
							str_TextToWrite = str_TextToWrite.Replace(lib.lib_QuestLine[x].str_QuestLineName, string.Empty);
							Singleton<QuestLineManager>.Instance.SetTargetScene(lib.lib_QuestLine[x].n_ChangeQuestLineTo);
						}
					}
				}
			}
		}

		if (str_TextToWrite.Contains("<GoToEnding>")) // 엔딩으로 가기
		{
			str_TextToWrite = str_TextToWrite.Replace("<GoToEnding>", string.Empty);

			Singleton<FadeCanvas>.Instance.PlayFadeOut();

			// The scene load is scheduled by name 2 s after the fade-out begins.
			Invoke("GoToEnding", 2);
		}

		if (str_TextToWrite.Contains("<Shop>")) // 상점. 
		{
			str_TextToWrite = str_TextToWrite.Replace("<Shop>", string.Empty);
			_Scaler.CalledNPC.b_ShopRequested = true;
		}
	}

	#endregion

	/// <summary>
	/// Grants status 0 when the NPC has an NPC_StatusIncreaser, refills HP and MP to their maximums
	/// and potions to the first important item's maximum. It then writes n_TmpSaveStartPos as the
	/// start position before saving to the current slot, so the saved data includes it.
	/// </summary>
	private void SaveData() // 저장 실행
	{
		if (_Scaler.CalledNPC.GetComponent<NPC_StatusIncreaser>())
		{
			_Scaler.CalledNPC.GetComponent<NPC_StatusIncreaser>().IncreaseStatus(0);
		}

		Singleton<PlayerBase>.Instance._Status.SetCurrentHP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP);
		Singleton<PlayerBase>.Instance._Status.SetCurrentMP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxMP);
		Singleton<PlayerBase>.Instance._Status.SetCurrentPotion(Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_MaxItem);

		Singleton<StaticDataManager>.Instance.n_StartPos = n_TmpSaveStartPos;
		Singleton<StaticDataManager>.Instance.SaveData(Singleton<StaticDataManager>.Instance.n_CurrentSlot);
	}

	/// <summary>
	/// Tells the player's mover to end the save pose begun by Tribute.
	/// </summary>
	private void EndJustTribute() // 저장할 때 UI 팝업되는거 제거
	{
		Singleton<PlayerBase>.Instance._Mover.EndSave();
	}


	private void SetEmoticon(float f_StartTime)
	{
		tmpEmoticonObj.SetActive(true);
	}

	private void RemoveEmoticon()
	{
		tmpEmoticonObj.SetActive(false);
	}

	/// <summary>
	/// Loads the scene named "Ending" through SceneLoader.
	/// </summary>
	private void GoToEnding()
	{
		SceneLoader.loadScene("Ending");
	}
}
