/*
 * Turns key bindings into what the UI shows for them. Three tables sort keyboard keys into arrow
 * keys drawn as sprites, keys with word labels and keys with short labels. GetKeyString reads the
 * current binding for a game action from the key mapping manager and renders it as an arrow glyph
 * or a label. CheckKeymap rewrites <Key_...> placeholders in a TextMeshPro text, using fixed
 * gamepad button names when a pad is connected and the keyboard labels otherwise. The string and
 * sprite getters index the tables directly, so callers test membership first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// CheckKeymap reaches GetKeyString through Singleton&lt;KeyResource&gt;.Instance rather than
/// through this.
/// </summary>
public class KeyResource : Singleton<KeyResource>
{
	/// <summary>
	/// The four arrow sprites are returned by GetImgKeySprite, and spr_Key_Long is its fallback.
	/// </summary>
	public Sprite spr_Key_Short;
	public Sprite spr_Key_Long;
	public Sprite spr_Key_UP;
	public Sprite spr_Key_Down;
	public Sprite spr_Key_Left;
	public Sprite spr_Key_Right;

	public Sprite spr_XBox_Up;
	public Sprite spr_XBox_Down;
	public Sprite spr_XBox_Left;
	public Sprite spr_XBox_Right;

	public Sprite spr_XBox_Attack;
	public Sprite spr_XBox_Jump;
	public Sprite spr_XBox_Potion;
	public Sprite spr_XBox_Transform;
	public Sprite spr_XBox_Map;
	public Sprite spr_XBox_Skill;
	public Sprite spr_XBox_Cancel;
	public Sprite spr_XBox_WeaponL;
	public Sprite spr_XBox_WeaponR;
	public Sprite spr_XBox_Dash;

	/// <summary>
	/// Keys shown with word labels. No key appears in more than one of the three tables, so the
	/// order in which GetKeyString checks them never changes a result.
	/// </summary>
	Dictionary<KeyCode, string> longKey = new Dictionary<KeyCode, string>
	{
		{KeyCode.Tab, "Tab"},
		{KeyCode.CapsLock, "CapsLock"},
		{KeyCode.LeftShift, "L Shift"},
		{KeyCode.RightShift, "R Shift"},
		{KeyCode.Return, "Enter"},
		{KeyCode.Space, "Space"},
		{KeyCode.KeypadEnter, "N Enter"},
		{KeyCode.Backspace, "BackSpace"},
	};
	/// <summary>
	/// Labels for the other bindable keys. Period and KeypadPeriod both show ".", so a label does
	/// not identify a single key.
	/// </summary>
	Dictionary<KeyCode, string> shortKey = new Dictionary<KeyCode, string>
	{
		
		{KeyCode.Escape, "ESC" },
		{KeyCode.F1, "F1" },
		{KeyCode.F2, "F2" },
		{KeyCode.F3, "F3" },
		{KeyCode.F4, "F4" },
		{KeyCode.F5, "F5" },
		{KeyCode.F6, "F6" },
		{KeyCode.F7, "F7" },
		{KeyCode.F8, "F8" },
		{KeyCode.F9, "F9" },
		{KeyCode.F10, "F10" },
		{KeyCode.F11, "F11" },
		{KeyCode.F12, "F12" },
		{KeyCode.Print, "PrtSc" },
		{KeyCode.ScrollLock, "ScrLk" },
		{KeyCode.Pause, "Pause" },

		{KeyCode.BackQuote, "~" },
		{KeyCode.Alpha1, "1" },
		{KeyCode.Alpha2, "2" },
		{KeyCode.Alpha3, "3" },
		{KeyCode.Alpha4, "4" },
		{KeyCode.Alpha5, "5" },
		{KeyCode.Alpha6, "6" },
		{KeyCode.Alpha7, "7" },
		{KeyCode.Alpha8, "8" },
		{KeyCode.Alpha9, "9" },
		{KeyCode.Alpha0, "0" },
		{KeyCode.Minus, "-" },
		{KeyCode.Equals, "=" },

		{KeyCode.Insert, "Ins"},
		{KeyCode.Home, "Home"},
		{KeyCode.PageUp, "PgUp"},
		{KeyCode.Delete, "Del"},
		{KeyCode.End, "End"},
		{KeyCode.PageDown, "PgDn"},

		{KeyCode.Numlock, "Num"},
		{KeyCode.KeypadDivide, "N /" },
		{KeyCode.KeypadMultiply, "N *" },
		{KeyCode.KeypadMinus, "N -" },
		{KeyCode.Keypad1, "N1" },
		{KeyCode.Keypad2, "N2" },
		{KeyCode.Keypad3, "N3" },
		{KeyCode.Keypad4, "N4" },
		{KeyCode.Keypad5, "N5" },
		{KeyCode.Keypad6, "N6" },
		{KeyCode.Keypad7, "N7" },
		{KeyCode.Keypad8, "N8" },
		{KeyCode.Keypad9, "N9" },
		{KeyCode.Keypad0, "N0" },
		{KeyCode.KeypadPeriod, "." },
		{KeyCode.KeypadPlus, "+" },

		{KeyCode.A, "A"},
		{KeyCode.B, "B"},
		{KeyCode.C, "C"},
		{KeyCode.D, "D"},
		{KeyCode.E, "E"},
		{KeyCode.F, "F"},
		{KeyCode.G, "G"},
		{KeyCode.H, "H"},
		{KeyCode.I, "I"},
		{KeyCode.J, "J"},
		{KeyCode.K, "K"},
		{KeyCode.L, "L"},
		{KeyCode.M, "M"},
		{KeyCode.N, "N"},
		{KeyCode.O, "O"},
		{KeyCode.P, "P"},
		{KeyCode.Q, "Q"},
		{KeyCode.R, "R"},
		{KeyCode.S, "S"},
		{KeyCode.T, "T"},
		{KeyCode.U, "U"},
		{KeyCode.V, "V"},
		{KeyCode.W, "W"},
		{KeyCode.X, "X"},
		{KeyCode.Y, "Y"},
		{KeyCode.Z, "Z"},

		{KeyCode.LeftBracket, "["},
		{KeyCode.RightBracket, "]"},
		{KeyCode.Semicolon, ";"},
		{KeyCode.Quote, "'"},
		{KeyCode.Comma, ","},
		{KeyCode.Period, "."},
		{KeyCode.Slash, "/"},
		{KeyCode.Backslash, "\\"},

		{KeyCode.LeftControl, "LCtrl"},
		{KeyCode.LeftWindows, "LWind"},
		{KeyCode.LeftAlt, "LAlt"},
		{KeyCode.RightAlt, "RAlt"},
		{KeyCode.RightControl, "RCtrl"},
		{KeyCode.RightWindows, "RWind"},
	};
	/// <summary>
	/// Arrow keys drawn as sprites. The value selects the sprite in GetImgKeySprite; GetKeyString
	/// picks the text glyph separately.
	/// </summary>
	Dictionary<KeyCode, int> img_Key = new Dictionary<KeyCode, int>
	{
		{KeyCode.UpArrow, 0},
		{KeyCode.DownArrow, 1},
		{KeyCode.LeftArrow, 2},
		{KeyCode.RightArrow, 3},
	};

	/// <summary>
	/// Returns true when the key is in any table, since each branch returns the check it just
	/// passed. For example, F5 misses img_Key and longKey and hits shortKey, while a key in no
	/// table returns false.
	/// </summary>
	public bool GetPossibleKeyboardKey(KeyCode _keyCode)
	{
		if (img_Key.ContainsKey(_keyCode))
		{
			return img_Key.ContainsKey(_keyCode);
		}
		if (longKey.ContainsKey(_keyCode))
		{
			return longKey.ContainsKey(_keyCode);
		}
		if (shortKey.ContainsKey(_keyCode))
		{
			return shortKey.ContainsKey(_keyCode);
		}
		return false;
	}

	public bool IsLongKey(KeyCode _keyCode)
	{
		return longKey.ContainsKey(_keyCode);
	}
	public bool IsShortKey(KeyCode _keyCode)
	{
		return shortKey.ContainsKey(_keyCode);
	}
	public bool IsImgKey(KeyCode _keyCode)
	{
		return img_Key.ContainsKey(_keyCode);
	}
	/// <summary>
	/// The indexer throws KeyNotFoundException for a key not in longKey, so check IsLongKey first;
	/// the same holds for the next two getters and their tables.
	/// </summary>
	public string GetLongKeyString(KeyCode _keyCode)
	{
		return longKey[_keyCode];
	}
	public string GetShortKeyString(KeyCode _keyCode)
	{
		return shortKey[_keyCode];
	}
	public Sprite GetImgKeySprite(KeyCode _keyCode)
	{
		// Indexing throws for a key outside img_Key. Every listed key has an index from 0 to 3, so
		// none of them reaches the final fallback.
		int index = img_Key[_keyCode];

		if (index == 0)
		{
			return spr_Key_UP;
		}
		else if (index == 1)
		{
			return spr_Key_Down;
		}
		else if (index == 2)
		{
			return spr_Key_Left;
		}
		else if (index == 3)
		{
			return spr_Key_Right;
		}
		else
		{
			return spr_Key_Long;
		}
	}

	/// <summary>
	/// Reads the current binding from the KeyMappingManager singleton on each call, with nothing
	/// cached, so a rebinding shows at once. Positive is the jump key; Negative is potion when a
	/// pad is connected and attack otherwise. Actions without a case return KeyCode.Exclaim, which
	/// GetKeyString takes to mean no binding.
	/// </summary>
	public KeyCode GetCurrentKeyCode(KEY _key)
	{
		switch (_key)
		{
			case KEY.UP:
				return Singleton<KeyMappingManager>.Instance.up;
			case KEY.DOWN:
				return Singleton<KeyMappingManager>.Instance.down;
			case KEY.LEFT:
				return Singleton<KeyMappingManager>.Instance.left;
			case KEY.RIGHT:
				return Singleton<KeyMappingManager>.Instance.right;
			case KEY.JUMP:
				return Singleton<KeyMappingManager>.Instance.jump;
			case KEY.ATTACK:
				return Singleton<KeyMappingManager>.Instance.attack;
			case KEY.DASH:
				return Singleton<KeyMappingManager>.Instance.dash;
			case KEY.TRANSFORM:
				return Singleton<KeyMappingManager>.Instance.transformation;
			case KEY.POTION:
				return Singleton<KeyMappingManager>.Instance.potion;
			case KEY.SKILL:
				return Singleton<KeyMappingManager>.Instance.skill;
			case KEY.MAP:
				return Singleton<KeyMappingManager>.Instance.map;
			case KEY.CANCEL:
				return Singleton<KeyMappingManager>.Instance.cancel;
			case KEY.WEAPON_L:
				return Singleton<KeyMappingManager>.Instance.weaponChange_L;
			case KEY.WEAPON_R:
				return Singleton<KeyMappingManager>.Instance.weaponChange_R;
			case KEY.WEAPON_1:
				return Singleton<KeyMappingManager>.Instance.weaponChange_1;
			case KEY.WEAPON_2:
				return Singleton<KeyMappingManager>.Instance.weaponChange_2;
			case KEY.WEAPON_3:
				return Singleton<KeyMappingManager>.Instance.weaponChange_3;
			case KEY.WEAPON_4:
				return Singleton<KeyMappingManager>.Instance.weaponChange_4;
			case KEY.WEAPON_5:
				return Singleton<KeyMappingManager>.Instance.weaponChange_5;
			case KEY.WEAPON_6:
				return Singleton<KeyMappingManager>.Instance.weaponChange_6;
			case KEY.WEAPON_7:
				return Singleton<KeyMappingManager>.Instance.weaponChange_7;
			case KEY.Positive:
				return Singleton<KeyMappingManager>.Instance.jump;
			case KEY.Negative:
				if (Singleton<KeyMappingManager>.Instance.ConnectPad())
					return Singleton<KeyMappingManager>.Instance.potion;
				return Singleton<KeyMappingManager>.Instance.attack;
			default:
				return KeyCode.Exclaim;
		}
	}
	/// <summary>
	/// For example, with attack bound to Z, the key is neither an arrow nor a long key and is found
	/// in shortKey, so the result is "Z". LeftArrow gives "←", Exclaim gives an empty string, and a
	/// key in no table gives "ERROR".
	/// </summary>
	public string GetKeyString(KEY _key)
	{
		KeyCode _keyCode = GetCurrentKeyCode(_key);

		string _str = string.Empty;

		if (_keyCode != KeyCode.Exclaim)
		{
			if (IsImgKey(_keyCode))
			{
				// img_Key holds just the four arrow keys, so one of these four branches always
				// matches.
				if (_keyCode == KeyCode.LeftArrow)
				{
					_str = "←";
				}
				else if (_keyCode == KeyCode.RightArrow)
				{
					_str = "→";
				}
				else if (_keyCode == KeyCode.UpArrow)
				{
					_str = "↑";
				}
				else if (_keyCode == KeyCode.DownArrow)
				{
					_str = "↓";
				}
				else
				{
					_str = "ERROR";
				}
			}
			else

			if (IsLongKey(_keyCode))
			{
				_str = GetLongKeyString(_keyCode);
			}
			else if (IsShortKey(_keyCode))
			{
				_str = GetShortKeyString(_keyCode);
			}
			else
			{
				_str = "ERROR";
			}
		}

		return _str;
	}
	/// <summary>
	/// Each Replace changes every copy of its placeholder and writes the result back to txt.text;
	/// tokens missing from the text are left alone. The placeholders are consumed, so a second call
	/// on the same text, such as after a pad connects, has nothing left to change.
	/// </summary>
	public void CheckKeymap(TextMeshProUGUI txt)
	{
		// Pad state is read once, so a single call never mixes pad and keyboard labels.
		if (Singleton<KeyMappingManager>.Instance.ConnectPad())
		{
			txt.text = txt.text.Replace("<Key_Attack>", "[X]");
			txt.text = txt.text.Replace("<Key_Jump>", "[A]");
			txt.text = txt.text.Replace("<Key_Skill>", "[Y]");
			txt.text = txt.text.Replace("<Key_Potion>", "[B]");
			txt.text = txt.text.Replace("<Key_Dash>", "[LT]");
			txt.text = txt.text.Replace("<Key_Transform>", "[RT]");
			txt.text = txt.text.Replace("<Key_Map>", "[Select]");
			txt.text = txt.text.Replace("<Key_Cancel>", "[Start]");
			// On a pad, all seven numbered weapon slots show the same bumper pair.
			txt.text = txt.text.Replace("<Key_Weapon_1>", "[LB], [RB]");
			txt.text = txt.text.Replace("<Key_Weapon_2>", "[LB], [RB]");
			txt.text = txt.text.Replace("<Key_Weapon_3>", "[LB], [RB]");
			txt.text = txt.text.Replace("<Key_Weapon_4>", "[LB], [RB]");
			txt.text = txt.text.Replace("<Key_Weapon_5>", "[LB], [RB]");
			txt.text = txt.text.Replace("<Key_Weapon_6>", "[LB], [RB]");
			txt.text = txt.text.Replace("<Key_Weapon_7>", "[LB], [RB]");
			txt.text = txt.text.Replace("<Key_Weapon_L>", "[LB]");
			txt.text = txt.text.Replace("<Key_Weapon_R>", "[RB]");
		}
		else
		{
			// Each label is GetKeyString output in brackets: attack on Z gives "[Z]", and an
			// action bound to KeyCode.Exclaim gives "[]".
			txt.text = txt.text.Replace("<Key_Attack>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.ATTACK) + "]");
			txt.text = txt.text.Replace("<Key_Jump>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.JUMP) + "]");
			txt.text = txt.text.Replace("<Key_Skill>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.SKILL) + "]");
			txt.text = txt.text.Replace("<Key_Potion>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.POTION) + "]");
			txt.text = txt.text.Replace("<Key_Dash>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.DASH) + "]");
			txt.text = txt.text.Replace("<Key_Transform>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.TRANSFORM) + "]");
			txt.text = txt.text.Replace("<Key_Map>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.MAP) + "]");
			txt.text = txt.text.Replace("<Key_Cancel>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.CANCEL) + "]");
			txt.text = txt.text.Replace("<Key_Weapon_1>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_1) + "]");
			txt.text = txt.text.Replace("<Key_Weapon_2>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_2) + "]");
			txt.text = txt.text.Replace("<Key_Weapon_3>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_3) + "]");
			txt.text = txt.text.Replace("<Key_Weapon_4>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_4) + "]");
			txt.text = txt.text.Replace("<Key_Weapon_5>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_5) + "]");
			txt.text = txt.text.Replace("<Key_Weapon_6>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_6) + "]");
			txt.text = txt.text.Replace("<Key_Weapon_7>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_7) + "]");
			txt.text = txt.text.Replace("<Key_Weapon_L>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_L) + "]");
			txt.text = txt.text.Replace("<Key_Weapon_R>", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_R) + "]");
		}
	}
}
