/*
 * Keeps the keyboard bindings for 21 game actions, saves them in PlayerPrefs, and answers
 * per-frame input queries that merge the keyboard with an XInput gamepad. Start loads each binding
 * from its PlayerPrefs key, using a default when none is saved, and fills the setKey table. Each
 * SetKeyMap_ method first passes any conflicting binding to the other action through HaveSameKey,
 * then stores and saves its own key. Update polls the pad once per frame, moves the last state
 * into prevState, and ages the 0.2-second latches that turn held sticks and triggers into repeated
 * presses. The static Input* queries check the pad only when isWinOS is set and prevState reports
 * a connection; otherwise they read Unity's Input, or GetAsyncKeyState for held left and right.
 * They reach the bindings through the singleton instance, so that instance must exist and have run
 * Start first.
 */
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;
using System.Runtime.InteropServices;

/// <summary>
/// Static queries read the bindings through Singleton&lt;KeyMappingManager&gt;.Instance, while the
/// pad state, latches and timers are static and shared by every caller.
/// </summary>
public class KeyMappingManager : Singleton<KeyMappingManager>
{
    /// <summary>
    /// Windows API call that returns a key's state as a short; the held queries test its high bit
    /// with KEY_NONDOWN_AFTER_STATE to see whether the key is down at the moment of the call.
    /// </summary>
    [DllImport("user32.dll", EntryPoint="GetAsyncKeyState")]
    public static extern short GetAsyncKeyState(int vkey);



//------------------Set Key Function------------------
    public delegate void SetKey(KeyCode _key);
    /// <summary>
    /// Rebinding table built in Start. Indices 0 to 20 follow this order: up, down, left, right,
    /// jump, attack, dash, transform, potion, skill, map, cancel, previous weapon, next weapon,
    /// then weapons 1 to 7. A menu can rebind by slot number, so setKey[4](KeyCode.Space) rebinds
    /// jump. The table is null until Start runs.
    /// </summary>
    public SetKey[] setKey;

//------------------Key Mapping Function------------------
    public static string upKey = "upKey";
    public static string downKey = "downKey";
    public static string leftKey = "leftKey";
    public static string rightKey = "rightKey";
    public static string jumpKey = "jumpKey";
    public static string attackKey = "attackKey";
    public static string dashKey = "dashKey";
    public static string transfomKey = "transformKey";
    public static string potionKey = "potionKey";
    public static string skillKey = "skillKey";
    public static string mapKey = "mapKey";
    public static string cancelKey = "cancelKey";
    public static string wChangeLKey = "wChangeLKey";
    public static string wChangeRKey = "wChangeRKey";
    public static string Weapon1Key = "Weapon1Key";
    public static string Weapon2Key = "Weapon2Key";
    public static string Weapon3Key = "Weapon3Key";
    public static string Weapon4Key = "Weapon4Key";
    public static string Weapon5Key = "Weapon5Key";
    public static string Weapon6Key = "Weapon6Key";
    public static string Weapon7Key = "Weapon7Key";
    
    
    /// <summary>
    /// Current binding for each action. Start fills them, and in this class only the SetKeyMap_
    /// methods, HaveSameKey and ResetKeyMapping change them.
    /// </summary>
    public KeyCode up { get; set; }
    public KeyCode down { get; set; }
    public KeyCode left { get; set; }
    public KeyCode right { get; set; }
    public KeyCode jump { get; set; }
    public KeyCode attack { get; set; }
    public KeyCode dash { get; set; }
    public KeyCode transformation { get; set; }
    public KeyCode potion { get; set; }
    public KeyCode skill { get; set; }
    public KeyCode map { get; set; }
    public KeyCode cancel { get; set; }
    public KeyCode weaponChange_L { get; set; } 
    public KeyCode weaponChange_R { get; set; }
    public KeyCode weaponChange_1 { get; set; } 
    public KeyCode weaponChange_2 { get; set; }  
    public KeyCode weaponChange_3 { get; set; }  
    public KeyCode weaponChange_4 { get; set; } 
    public KeyCode weaponChange_5 { get; set; } 
    public KeyCode weaponChange_6 { get; set; } 
    public KeyCode weaponChange_7 { get; set; } 

    /// <summary>
    /// Unity calls Start once, before this component's first Update, so the bindings and setKey are
    /// not ready before then.
    /// </summary>
    public void Start()
    {
        // Turns on the pad branch of every static query; until this line runs, those queries read
        // only the keyboard.
        isWinOS = true;
        
        setKey = new SetKey[21];
        setKey[0] = SetKeyMap_Up;
        setKey[1] = SetKeyMap_Down;
        setKey[2] = SetKeyMap_Left;  
        setKey[3] = SetKeyMap_Right;    
        setKey[4] = SetKeyMap_Jump; 
        setKey[5] = SetKeyMap_Attack;
        setKey[6] = SetKeyMap_Dodge; 
        setKey[7] = SetKeyMap_Transform; 
        setKey[8] = SetKeyMap_Potion;   
        setKey[9] = SetKeyMap_Skill; 
        setKey[10] = SetKeyMap_Map;     
        setKey[11] = SetKeyMap_Cancel;     
        setKey[12] = SetKeyMap_PrevWeapon;
        setKey[13] = SetKeyMap_NextWeapon;
        setKey[14] = SetKeyMap_Weapon1;
        setKey[15] = SetKeyMap_Weapon2;
        setKey[16] = SetKeyMap_Weapon3;      
        setKey[17] = SetKeyMap_Weapon4;    
        setKey[18] = SetKeyMap_Weapon5;
        setKey[19] = SetKeyMap_Weapon6; 
        setKey[20] = SetKeyMap_Weapon7; 
        
        // Each binding is read from PlayerPrefs by name, or from the default when nothing was
        // saved, and Enum.Parse turns the name back into a KeyCode. A stored string that names no
        // KeyCode member makes Enum.Parse throw, which ends Start before the remaining bindings
        // load.
        up = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(upKey,"UpArrow"));
        down = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(downKey, "DownArrow"));
        left = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(leftKey, "LeftArrow"));
        right = (KeyCode) System.Enum.Parse(typeof(KeyCode),  PlayerPrefs.GetString(rightKey, "RightArrow"));
        jump = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(jumpKey, "Z"));
        attack = (KeyCode) System.Enum.Parse(typeof(KeyCode),  PlayerPrefs.GetString(attackKey, "X"));
        dash = (KeyCode) System.Enum.Parse(typeof(KeyCode),  PlayerPrefs.GetString(dashKey, "LeftShift"));
        transformation = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(transfomKey, "F"));
        potion = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(potionKey, "A"));
        skill = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(skillKey, "C"));
        map = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(mapKey, "Tab"));
        cancel = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(cancelKey, "Escape"));
        weaponChange_L = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(wChangeLKey, "Q"));
        weaponChange_R = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(wChangeRKey, "W"));
        weaponChange_1 = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(Weapon1Key,"Alpha1"));
        weaponChange_2 = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(Weapon2Key,"Alpha2"));
        weaponChange_3 = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(Weapon3Key,"Alpha3"));
        weaponChange_4 = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(Weapon4Key,"Alpha4"));
        weaponChange_5 = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(Weapon5Key, "Alpha5"));
        weaponChange_6 = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(Weapon6Key, "Alpha6"));
        weaponChange_7 = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(Weapon7Key, "Alpha7"));

     
    }
     /// <summary>
     /// All 21 setters follow the same three steps: remember the old key, let HaveSameKey give it
     /// to whichever other action already used the new key, then store and save the new key.
     /// </summary>
     public void SetKeyMap_Up(KeyCode _key)
    {
        // The order matters. If the field were assigned before HaveSameKey runs, the action's own
        // field would already equal the new key, match the test, and be set back to the old key.
        KeyCode temp = up;
        HaveSameKey(temp, _key);
        up = _key;
        PlayerPrefs.SetString(upKey, up.ToString());
    }

    public void SetKeyMap_Down(KeyCode _key)
    {
        KeyCode temp = down;
        HaveSameKey(temp, _key);
        down = _key;
        PlayerPrefs.SetString(downKey, down.ToString());
    }

    public void SetKeyMap_Left(KeyCode _key)
    {
        KeyCode temp = left;
        HaveSameKey(temp, _key);
        left = _key;
        PlayerPrefs.SetString(leftKey, left.ToString());
    }

    public void SetKeyMap_Right(KeyCode _key)
    {
        KeyCode temp = right;
        HaveSameKey(temp, _key);
        right = _key;
        PlayerPrefs.SetString(rightKey, right.ToString());
    }
    
    public void SetKeyMap_Jump(KeyCode _key)
    {
        KeyCode temp = jump;
        HaveSameKey(temp, _key);
        jump = _key;
        PlayerPrefs.SetString(jumpKey, jump.ToString());
    }

    public void SetKeyMap_Attack(KeyCode _key)
    {
        KeyCode temp = attack;
        HaveSameKey(temp, _key);
        attack = _key;
        PlayerPrefs.SetString(attackKey, attack.ToString());
    }

    public void SetKeyMap_Dodge(KeyCode _key)
    {
        KeyCode temp = dash;
        HaveSameKey(temp, _key);
        dash = _key;
        PlayerPrefs.SetString(dashKey, dash.ToString());
    }

    public void SetKeyMap_Transform(KeyCode _key)
    {
        KeyCode temp = transformation;
        HaveSameKey(temp, _key);
        transformation = _key;
        PlayerPrefs.SetString(transfomKey, transformation.ToString());        
    }

    public void SetKeyMap_Potion(KeyCode _key)
    {
        KeyCode temp = potion;
        HaveSameKey(temp, _key);
        potion = _key;
        PlayerPrefs.SetString(potionKey, potion.ToString()); 
    }

    public void SetKeyMap_Skill(KeyCode _key)
    {
        KeyCode temp = skill;
        HaveSameKey(temp, _key);
        skill = _key;
        PlayerPrefs.SetString(skillKey, skill.ToString()); 
    }

    public void SetKeyMap_Map(KeyCode _key)
    {
        KeyCode temp = map;
        HaveSameKey(temp, _key);
        map = _key;
        PlayerPrefs.SetString(mapKey, map.ToString());   
    }

    public void SetKeyMap_Cancel(KeyCode _key)
    {
        KeyCode temp = cancel;
        HaveSameKey(temp, _key);
        cancel = _key;
        PlayerPrefs.SetString(cancelKey, cancel.ToString()); 
    }

    public void SetKeyMap_PrevWeapon(KeyCode _key)
    {
        KeyCode temp = weaponChange_L;
        HaveSameKey(temp, _key);
        weaponChange_L = _key;
        PlayerPrefs.SetString(wChangeLKey, weaponChange_L.ToString()); 
    }

    public void SetKeyMap_NextWeapon(KeyCode _key)
    {
        KeyCode temp = weaponChange_R;
        HaveSameKey(temp, _key);
        weaponChange_R = _key;
        PlayerPrefs.SetString(wChangeRKey, weaponChange_R.ToString());
    }

    public void SetKeyMap_Weapon1(KeyCode _key)
    {
        KeyCode temp = weaponChange_1;
        HaveSameKey(temp, _key);
        weaponChange_1 = _key;
        PlayerPrefs.SetString(Weapon1Key, weaponChange_1.ToString()); 
    }

    public void SetKeyMap_Weapon2(KeyCode _key)
    {
        KeyCode temp = weaponChange_2;
        HaveSameKey(temp, _key);
        weaponChange_2 = _key;
        PlayerPrefs.SetString(Weapon2Key, weaponChange_2.ToString());
    }

    public void SetKeyMap_Weapon3(KeyCode _key)
    {
        KeyCode temp = weaponChange_3;
        HaveSameKey(temp, _key);
        weaponChange_3 = _key;
        PlayerPrefs.SetString(Weapon3Key, weaponChange_3.ToString());
    }

    public void SetKeyMap_Weapon4(KeyCode _key)
    {
        KeyCode temp = weaponChange_4;
        HaveSameKey(temp, _key);
        weaponChange_4 = _key;
        PlayerPrefs.SetString(Weapon4Key, weaponChange_4.ToString());
    }

    public void SetKeyMap_Weapon5(KeyCode _key)
    {
        KeyCode temp = weaponChange_5;
        HaveSameKey(temp, _key);
        weaponChange_5 = _key;
        PlayerPrefs.SetString(Weapon5Key, weaponChange_5.ToString());
    }

    public void SetKeyMap_Weapon6(KeyCode _key)
    {
        KeyCode temp = weaponChange_6;
        HaveSameKey(temp, _key);
        weaponChange_6 = _key;
        PlayerPrefs.SetString(Weapon6Key, weaponChange_6.ToString());
    }

    public void SetKeyMap_Weapon7(KeyCode _key)
    {
        KeyCode temp = weaponChange_7;
        HaveSameKey(temp, _key);
        weaponChange_7 = _key;
        PlayerPrefs.SetString(Weapon7Key, weaponChange_7.ToString());
    }

    /// <summary>
    /// Handles a conflict when one action moves from _old to _new by giving _old to the action that
    /// already held _new, so the two actions trade keys and both changes are saved. Example with
    /// the defaults: SetKeyMap_Jump(X) calls HaveSameKey(Z, X). Jump fails the test because it
    /// still equals Z. Attack matches because it is X and not Z, so attack becomes Z and is saved,
    /// and then jump becomes X.
    /// </summary>
    public void HaveSameKey(KeyCode _old, KeyCode _new)
    {
        // The test field != _old leaves out the action being rebound, which still holds _old. When
        // _old equals _new, no branch can match and nothing changes. The else-if chain stops at
        // the first match in this order, so if several actions already shared _new, only the first
        // one listed takes _old.
        if(up != _old && up == _new)
        {
            up = _old;
            PlayerPrefs.SetString(upKey, _old.ToString());
        }
        else if(down != _old && down == _new)
        {
            down = _old;
            PlayerPrefs.SetString(downKey, _old.ToString());
        }
        else if(left != _old && left == _new)
        {
            left = _old;
            PlayerPrefs.SetString(leftKey, _old.ToString());
        }
        else if(right != _old && right == _new)
        {
            right = _old;
            PlayerPrefs.SetString(rightKey, _old.ToString());
        }
        else if(jump != _old && jump == _new)
        {
            jump = _old;
            PlayerPrefs.SetString(jumpKey, _old.ToString());
        }
        else if(attack != _old && attack == _new)
        {
            attack = _old;
            PlayerPrefs.SetString(attackKey, _old.ToString());
        }
        else if(dash != _old && dash == _new)
        {
            dash = _old;
            PlayerPrefs.SetString(dashKey, _old.ToString());
        }
        else if(transformation != _old && transformation == _new)
        {
            transformation = _old;
            PlayerPrefs.SetString(transfomKey, _old.ToString());
        }
        else if(potion != _old && potion == _new)
        {
            potion = _old;
            PlayerPrefs.SetString(potionKey, _old.ToString());
        }
        else if(skill != _old && skill == _new)
        {
            skill = _old;
            PlayerPrefs.SetString(skillKey, _old.ToString());
        }
        else if(map != _old && map == _new)
        {
            map = _old;
            PlayerPrefs.SetString(mapKey, _old.ToString());
        }
        else if(cancel != _old && cancel == _new)
        {
            cancel = _old;
            PlayerPrefs.SetString(cancelKey, _old.ToString());
        }
        else if(weaponChange_L != _old && weaponChange_L == _new)
        {
            weaponChange_L = _old;
            PlayerPrefs.SetString(wChangeLKey, _old.ToString());
        }
        else if(weaponChange_R != _old && weaponChange_R == _new)
        {
            weaponChange_R = _old;
            PlayerPrefs.SetString(wChangeRKey, _old.ToString());
        }
        else if(weaponChange_1 != _old && weaponChange_1 == _new)
        {
            weaponChange_1 = _old;
            PlayerPrefs.SetString(Weapon1Key, _old.ToString());
        }
        else if(weaponChange_2 != _old && weaponChange_2 == _new)
        {
            weaponChange_2 = _old;
            PlayerPrefs.SetString(Weapon2Key, _old.ToString());
        }
        else if(weaponChange_3 != _old && weaponChange_3 == _new)
        {
            weaponChange_3 = _old;
            PlayerPrefs.SetString(Weapon3Key, _old.ToString());
        }
        else if(weaponChange_4 != _old && weaponChange_4 == _new)
        {
            weaponChange_4 = _old;
            PlayerPrefs.SetString(Weapon4Key, _old.ToString());
        }
        else if(weaponChange_5 != _old && weaponChange_5 == _new)
        {
            weaponChange_5 = _old;
            PlayerPrefs.SetString(Weapon5Key, _old.ToString());
        }
        else if(weaponChange_6 != _old && weaponChange_6 == _new)
        {
            weaponChange_6 = _old;
            PlayerPrefs.SetString(Weapon6Key, _old.ToString());
        }
        else if(weaponChange_7 != _old && weaponChange_7 == _new)
        {
            weaponChange_7 = _old;
            PlayerPrefs.SetString(Weapon7Key, _old.ToString());
        }   
    }

    /// <summary>
    /// Rebinds every action to the same defaults Start uses, in slot order, and saves each one. The
    /// 21 defaults all differ, so an action that is already reset never holds a later call's new
    /// key and no later swap can disturb it. Every action therefore ends at its default, even
    /// though actions not yet reset may be swapped along the way.
    /// </summary>
    public void ResetKeyMapping()
    {
        SetKeyMap_Up(KeyCode.UpArrow);
        SetKeyMap_Down(KeyCode.DownArrow);
        SetKeyMap_Left(KeyCode.LeftArrow);
        SetKeyMap_Right(KeyCode.RightArrow); 
        SetKeyMap_Jump(KeyCode.Z);
        SetKeyMap_Attack(KeyCode.X);
        SetKeyMap_Dodge(KeyCode.LeftShift);
        SetKeyMap_Transform(KeyCode.F);
        SetKeyMap_Potion(KeyCode.A);
        SetKeyMap_Skill(KeyCode.C);
        SetKeyMap_Map(KeyCode.Tab);
        SetKeyMap_Cancel(KeyCode.Escape);
        SetKeyMap_PrevWeapon(KeyCode.Q);
        SetKeyMap_NextWeapon(KeyCode.W);
        SetKeyMap_Weapon1(KeyCode.Alpha1);
        SetKeyMap_Weapon2(KeyCode.Alpha2);
        SetKeyMap_Weapon3(KeyCode.Alpha3);
        SetKeyMap_Weapon4(KeyCode.Alpha4);
        SetKeyMap_Weapon5(KeyCode.Alpha5);
        SetKeyMap_Weapon6(KeyCode.Alpha6);
        SetKeyMap_Weapon7(KeyCode.Alpha7);
    }

    /// <summary>
    /// UI navigation queries on fixed keys. They ignore the player's bindings, and all of them
    /// except the escape query also ignore the pad.
    /// </summary>
    public static bool FixedInputUp_Down_UI()
    {
        return Input.GetKeyDown(KeyCode.UpArrow);
    }

    public static bool FixedInputDown_Down_UI()
    {
        return Input.GetKeyDown(KeyCode.DownArrow);
    }

    public static bool FixedInputLeft_Down_UI()
    {
        return Input.GetKeyDown(KeyCode.LeftArrow);
    }

    public static bool FixedInputRight_Down_UI()
    {
        return Input.GetKeyDown(KeyCode.RightArrow);
    }

    public static bool FixedInputEnter_Down_UI()
    {
        return Input.GetKeyDown(KeyCode.Return);
    }

    /// <summary>
    /// Accepts the pad's Start button as well as Escape, but only when Start has run and the
    /// previous poll showed a pad; otherwise only Escape counts.
    /// </summary>
    public static bool FixedInputESC_Down_UI()
    {
        if(isWinOS && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("StartButton"))
                return true;
        }
        return Input.GetKeyDown(KeyCode.Escape);
    }

    public static bool FixedInputLLayer_Down_UI()
    {
        return Input.GetKeyDown(KeyCode.Q);
    }

    public static bool FixedInputRLayer_Down_UI()
    {
        return Input.GetKeyDown(KeyCode.E);
    }



//------------------Joystick Function------------------
    bool playerIndexSet = false;
    
    /// <summary>
    /// Pad state from the newest poll. Update copies it into prevState before polling again, so the
    /// static queries, which read prevState, always see the poll one frame older.
    /// </summary>
    XInputDotNetPure.GamePadState state;
    /// <summary>
    /// Pad slot used by the polls and by vibration; it keeps its last value while no pad is found.
    /// </summary>
    static PlayerIndex playerIndex;
    /// <summary>
    /// Connection test for every pad branch and for vibration. Because it is one poll behind, a pad
    /// that is plugged in or pulled out is noticed one frame late.
    /// </summary>
    static GamePadState prevState;

    /// <summary>
    /// Static flags and timers shared by all the static queries. joystickOnceMove latches all four
    /// pad directions together, and the two trigger flags latch the dash and transform triggers.
    /// Update clears each flag once more than 0.2 seconds of frame time have passed since it was
    /// set.
    /// </summary>
    private static bool isWinOS = false;
    private static bool joystickOnceMove = false;
    private static bool rightTriggerOnce = false;
    private static bool leftTriggerOnce = false;
    private static float timer = 0f;
    private static float rightTriggerTimer = 0f;
    private static float leftTriggerTimer = 0f;

    /// <summary>
    /// Input Manager axis names for the left stick and the D-pad. The up and down queries test the
    /// stick's vertical axis and the D-pad's vertical axis with opposite signs.
    /// </summary>
    private const string L_joystick_Hor = "LeftJoystick_Hori";
    private const string L_joystick_Ver = "LeftJoystick_Vert";
    private const string dPad_Hor = "DPad_Hor";
    private const string dPad_Ver = "DPad_Ver";


    /// <summary>
    /// Each frame this method first ages the three latches, then searches for a pad if needed, then
    /// rotates the pad states.
    /// </summary>
    private void Update()
    {
        // Frees the directional pad presses once the timer passes 0.2 seconds. A held stick
        // therefore fires again on the first query after that, about five times a second.
        if(joystickOnceMove == true)
        {
            timer += Time.deltaTime;
            if(timer > 0.2f)
            {
                timer = 0f;
                joystickOnceMove = false;
            }
        }

        if(rightTriggerOnce == true)
        {
            rightTriggerTimer += Time.deltaTime;
            if(rightTriggerTimer > 0.2f)
            {
                rightTriggerTimer = 0f;
                rightTriggerOnce = false;
            }
        }

        if(leftTriggerOnce == true)
        {
            leftTriggerTimer += Time.deltaTime;
            if(leftTriggerTimer > 0.2f)
            {
                leftTriggerTimer = 0f;
                leftTriggerOnce = false;
            }
        }

        

        // Searches the four XInput slots only when no pad was ever found or the older state shows
        // none connected. The loop does not stop at the first hit, so with several pads the
        // highest-numbered connected slot wins.
        if (playerIndexSet == false || prevState.IsConnected == false)
        {
            for (int i = 0; i < 4; ++i)
            {
                PlayerIndex testPlayerIndex = (PlayerIndex)i;
                GamePadState testState = GamePad.GetState(testPlayerIndex);
                if (testState.IsConnected)
                {
                    playerIndex = testPlayerIndex;
                    playerIndexSet = true;
                }
            }
        }

        // Rotating before polling keeps prevState one frame behind state, and the static queries
        // read prevState.
        prevState = state;
        state = GamePad.GetState(playerIndex);
    

    }


    /// <summary>
    /// Runs the same search and poll as Update, but on demand. If it is called in a frame where
    /// Update also runs, the states rotate a second time, so prevState becomes that frame's earlier
    /// poll.
    /// </summary>
    public void CheckPadConnected()
    {
        if (playerIndexSet == false || prevState.IsConnected == false)
        {
            for (int i = 0; i < 4; ++i)
            {
                PlayerIndex testPlayerIndex = (PlayerIndex)i;
                GamePadState testState = GamePad.GetState(testPlayerIndex);
                if (testState.IsConnected)
                {
                    playerIndex = testPlayerIndex;
                    playerIndexSet = true;
                }
            }
        }

        prevState = state;
        state = GamePad.GetState(playerIndex);
    }

    public void SceneMoveStart()
    {
        checkKeyDown = true;
    }

    /// <summary>
    /// Ends the scene-move bracket that SceneMoveStart opens, clearing checkKeyDown and both
    /// direction flags together.
    /// </summary>
    public void SceneMoveEnd()
    {
        checkKeyDown = false;
        isRightKeyDown = false;
        isLeftKeyDown = false;
    }

    public bool isRightKeyDown = false;
    public bool isLeftKeyDown = false;
    public bool checkKeyDown = false;

    /// <summary>
    /// Vibration state shared between VibeJoystick and FixedUpdate: the two motor strengths, the
    /// requested duration and the elapsed time.
    /// </summary>
    private float vibeDuration;
    private float vibeTimer;
    private float vibeLMotor;
    private float vibeRMotor;
    private bool isVibeOn = false;

    /// <summary>
    /// Starts vibration at once and records it so FixedUpdate can keep re-sending it and later stop
    /// it. Does nothing when the previous poll showed no pad. A new call restarts the timer and
    /// replaces the strengths of any vibration already running.
    /// </summary>
    public void VibeJoystick(float _Left, float _Right, float _duration)
    {
        if(prevState.IsConnected == true)
        {
            isVibeOn = true;
            vibeTimer = 0f;
            vibeLMotor = _Left;
            vibeRMotor = _Right;
            vibeDuration = _duration;

            GamePad.SetVibration(playerIndex, _Left, _Right);
        }
    }

    /// <summary>
    /// Re-sends the motor values on each physics step while vibration is on; inside FixedUpdate,
    /// Time.deltaTime is the fixed step. For example, with a 0.02 s step and a 0.1 s duration, the
    /// motors run for about five or six steps before being zeroed.
    /// </summary>
    public void FixedUpdate()
    {
        if(isVibeOn == true)
        {
            vibeTimer += Time.deltaTime;
            // The step that passes the duration zeroes both motors, and the SetVibration call
            // below sends that zero in the same pass, which is what actually stops the pad.
            if(vibeTimer > vibeDuration)
            {
                vibeLMotor = 0f;
                vibeRMotor = 0f;
                isVibeOn = false;
            }
            GamePad.SetVibration(playerIndex, vibeLMotor, vibeRMotor);
        }
    }   



//------------------Input Key Idfentify------------------
    public const int KEY_NONDOWN_AFTER_STATE = 0x8000;
    public const int KEY_DOWN_AFTER_STATE = 0x8001;
    /// <summary>
    /// Maps Unity KeyCodes to Windows virtual-key codes for GetAsyncKeyState in InputLeft and
    /// InputRight. A binding not listed here falls back to Input.GetKey.
    /// </summary>
    private static Dictionary<KeyCode, int> keyVirtualCode = new Dictionary<KeyCode, int>()
	{
		{KeyCode.Tab , 9},
		{KeyCode.CapsLock , 20},
		{KeyCode.LeftShift , 160},
		{KeyCode.RightShift , 161},
		{KeyCode.Return , 13},
		{KeyCode.Space , 32},
		{KeyCode.Backspace , 8},
		{KeyCode.Escape , 27},
		{KeyCode.F1 , 112},
		{KeyCode.F2 , 113},
		{KeyCode.F3 , 114},
		{KeyCode.F4 , 115},
		{KeyCode.F5 , 116},
		{KeyCode.F6 , 117},
		{KeyCode.F7 , 118},
		{KeyCode.F8 , 119},
		{KeyCode.F9 , 120},
		{KeyCode.F10 , 121},
		{KeyCode.F11 , 122},
		{KeyCode.F12 , 123},
		{KeyCode.Print , 42},
		{KeyCode.ScrollLock , 145},
		{KeyCode.Pause , 19},
		{KeyCode.BackQuote , 192},
		{KeyCode.Alpha1 , 49},
		{KeyCode.Alpha2 , 50},
		{KeyCode.Alpha3 , 51},
		{KeyCode.Alpha4 , 52},
		{KeyCode.Alpha5 , 53},
		{KeyCode.Alpha6 , 54},
		{KeyCode.Alpha7 , 55},
		{KeyCode.Alpha8 , 56},
		{KeyCode.Alpha9 , 57},
		{KeyCode.Alpha0 , 48},
		{KeyCode.Minus , 189},
		{KeyCode.Insert , 45},
		{KeyCode.Home , 36},
		{KeyCode.PageUp , 33},
		{KeyCode.Delete , 46},
		{KeyCode.End , 35},
		{KeyCode.PageDown , 34},
		{KeyCode.Numlock , 144},
		{KeyCode.A , 65},
		{KeyCode.B , 66},
		{KeyCode.C , 67},
		{KeyCode.D , 68},
		{KeyCode.E , 69},
		{KeyCode.F , 70},
		{KeyCode.G , 71},
		{KeyCode.H , 72},
		{KeyCode.I , 73},
		{KeyCode.J , 74},
		{KeyCode.K , 75},
		{KeyCode.L , 76},
		{KeyCode.M , 77},
		{KeyCode.N , 78},
		{KeyCode.O , 79},
		{KeyCode.P , 80},
		{KeyCode.Q , 81},
		{KeyCode.R , 82},
		{KeyCode.S , 83},
		{KeyCode.T , 84},
		{KeyCode.U , 85},
		{KeyCode.V , 86},
		{KeyCode.W , 87},
		{KeyCode.X , 88},
		{KeyCode.Y , 89},
		{KeyCode.Z , 90},
		{KeyCode.LeftBracket , 219},
		{KeyCode.RightBracket , 221},
		{KeyCode.Semicolon , 186},
		{KeyCode.Quote , 222},
		{KeyCode.Comma , 188},
		{KeyCode.Period , 190},
		{KeyCode.Slash , 191},
		{KeyCode.Backslash , 220},
		{KeyCode.LeftControl , 162},
		{KeyCode.LeftWindows , 91},
		{KeyCode.RightControl , 163},
		{KeyCode.RightWindows , 92},
		{KeyCode.UpArrow , 38},
		{KeyCode.DownArrow , 40},
		{KeyCode.LeftArrow , 37},
		{KeyCode.RightArrow , 39},
	};


    /// <summary>
    /// True only when Start has run and the previous poll shows a pad connected, the same test each
    /// static query uses for its pad branch.
    /// </summary>
    public bool ConnectPad()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            return true;
        }
        return false;
    }

    void OnApplicationPause(bool pause)
    {
    }

    /// <summary>
    /// Single-press up. A pad direction counts once and is then ignored until Update clears
    /// joystickOnceMove. Otherwise, or while that latch is set, the keyboard binding's GetKeyDown
    /// decides.
    /// </summary>
    public static bool InputUP_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            // Up is a negative left-stick vertical value or a positive D-pad vertical value. Any
            // nonzero raw value counts.
            if(Input.GetAxisRaw(L_joystick_Ver) < 0f || Input.GetAxisRaw(dPad_Ver) > 0f)
            {
                // The latch is shared with the other three directions, so a press in one direction
                // also blocks the others until it clears.
                if(joystickOnceMove == false)
                {
                    joystickOnceMove = true;
                    timer = 0f;
                    return true;
                }
            }
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.up);
    }

    /// <summary>
    /// Held up: the pad direction counts on every frame with no latch, and the keyboard binding is
    /// read with GetKey.
    /// </summary>
    public static bool InputUP()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw(L_joystick_Ver) < 0f || Input.GetAxisRaw(dPad_Ver) > 0f)
                return true;
        }
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.up);
    }

    /// <summary>
    /// Mirror of InputUP_Down with the signs reversed: a positive stick vertical value or a
    /// negative D-pad vertical value means down.
    /// </summary>
    public static bool InputDown_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw(L_joystick_Ver) > 0f || Input.GetAxisRaw(dPad_Ver) < 0f)
            {
                if(joystickOnceMove == false)
                {
                    joystickOnceMove = true;
                    timer = 0f;
                    return true;
                }
            }
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.down);
    }

    public static bool InputDown()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw(L_joystick_Ver) > 0f || Input.GetAxisRaw(dPad_Ver) < 0f)
                return true;
        }
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.down);
    }

    /// <summary>
    /// Left is a negative value on either horizontal axis, and the same shared latch applies as for
    /// up.
    /// </summary>
    public static bool InputLeft_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw(L_joystick_Hor) < 0f || Input.GetAxisRaw(dPad_Hor) < 0f)
            {
                if(joystickOnceMove == false)
                {
                    joystickOnceMove = true;
                    timer = 0f;
                    return true;
                }
            }
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.left);
    }

    /// <summary>
    /// Held left: when the binding is in keyVirtualCode, its state comes from GetAsyncKeyState at
    /// the moment of the call rather than from Unity's per-frame input. Only bindings missing from
    /// the table use Input.GetKey. InputRight does the same for the right binding.
    /// </summary>
    public static bool InputLeft()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw(L_joystick_Hor) < 0f || Input.GetAxisRaw(dPad_Hor) < 0f)
                return true;
        }
        int vkey;
        // The short result widens to int with its sign, so a held key, whose high bit makes the
        // short negative, keeps bit 0x8000 after the mask. For example, a result of -32768 masks
        // to 0x8000, which is above zero, so the test is true.
        if(keyVirtualCode.TryGetValue(Singleton<KeyMappingManager>.Instance.left, out vkey))
            return (GetAsyncKeyState(vkey) & KEY_NONDOWN_AFTER_STATE) > 0;
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.left);
    }

    public static bool InputRight_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw(L_joystick_Hor) > 0f || Input.GetAxisRaw(dPad_Hor) > 0f)
            {
                if(joystickOnceMove == false)
                {
                    joystickOnceMove = true;
                    timer = 0f;
                    return true;
                }
            }
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.right);
    }

    public static bool InputRight()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw(L_joystick_Hor) > 0f || Input.GetAxisRaw(dPad_Hor) > 0f)
                return true;
        }
        int vkey;
        if(keyVirtualCode.TryGetValue(Singleton<KeyMappingManager>.Instance.right, out vkey))
            return (GetAsyncKeyState(vkey) & KEY_NONDOWN_AFTER_STATE) > 0;
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.right);
    }

    /// <summary>
    /// Jump on the frame of the press: the pad's A button or the jump binding.
    /// </summary>
    public static bool InputJump_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("AButton"))
                return true;
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.jump);
    }

    public static bool InputJump()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButton("AButton"))
                return true;
        }

        return Input.GetKey(Singleton<KeyMappingManager>.Instance.jump);
    }

    public static bool InputAttack_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("XButton"))
                return true;
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.attack);
    }

    public static bool InputAttack()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButton("XButton"))
                return true;
        }
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.attack);
    }

    /// <summary>
    /// Dash press from the left trigger. Any positive value fires once, then leftTriggerOnce blocks
    /// it until Update clears it after 0.2 seconds, so a held trigger repeats. While the trigger is
    /// blocked, the keyboard dash binding still counts.
    /// </summary>
    public static bool InputDash_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw("LeftTrigger") > 0f && leftTriggerOnce == false)
            {
                leftTriggerOnce = true;
                leftTriggerTimer = 0f;
                return true;
            }
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.dash);
    }

    /// <summary>
    /// Held dash: the left trigger counts whenever it is pressed at all, with no latch.
    /// </summary>
    public static bool InputDash()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw("LeftTrigger") > 0f)
                return true;
        }

        return Input.GetKey(Singleton<KeyMappingManager>.Instance.dash);
    }

    /// <summary>
    /// Transform press from the right trigger, latched by rightTriggerOnce the same way the dash
    /// trigger is latched.
    /// </summary>
    public static bool InputTransform_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetAxisRaw("RightTrigger") > 0f && rightTriggerOnce == false)
            {
                rightTriggerOnce = true;
                rightTriggerTimer = 0f;
                return true;
            }
        }

        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.transformation);
    }

    /// <summary>
    /// Potion uses the pad's B button, which InputNegative_Down and InputNegative also read.
    /// </summary>
    public static bool InputPotion_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("BButton"))
                return true;
        }

        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.potion);
    }

    public static bool InputSkill_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("YButton"))
                return true;
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.skill);
    }

    public static bool InputSkill()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButton("YButton"))
                return true;
        }

        return Input.GetKey(Singleton<KeyMappingManager>.Instance.skill);
    }

    public static bool InputMap_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("BackButton"))
                return true;
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.map);
    }

    /// <summary>
    /// Cancel shares the pad's Start button with FixedInputESC_Down_UI but uses the rebindable
    /// cancel key on the keyboard.
    /// </summary>
    public static bool InputCancel_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("StartButton"))
                return true;
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.cancel);
    }

    /// <summary>
    /// Previous and next weapon use the pad's left and right bumpers, each with a press form and a
    /// held form below.
    /// </summary>
    public static bool InputWeaponChangeL_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("LeftBumper"))
                return true;
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.weaponChange_L);
    }

    public static bool InputWeaponChangeR_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("RightBumper"))
                return true;
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.weaponChange_R);
    }

    public static bool InputWeaponChangeL()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButton("LeftBumper"))
                return true;
        }

        return Input.GetKey(Singleton<KeyMappingManager>.Instance.weaponChange_L);
    }

    public static bool InputWeaponChangeR()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButton("RightBumper"))
                return true;
        }
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.weaponChange_R);
    }

    /// <summary>
    /// Confirm input that reuses the A button and the jump binding, so rebinding jump also moves
    /// confirm on the keyboard.
    /// </summary>
    public static bool InputPositive_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("AButton"))
                return true;
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.jump);
    }

    public static bool InputPositive()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButton("AButton"))
                return true;
        }
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.jump);
    }

    /// <summary>
    /// Back input: the B button on the pad, but the attack binding on the keyboard, so rebinding
    /// attack also moves it.
    /// </summary>
    public static bool InputNegative_Down()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButtonDown("BButton"))
                return true;
        }
        return Input.GetKeyDown(Singleton<KeyMappingManager>.Instance.attack);
    }

    public static bool InputNegative()
    {
        if(isWinOS == true && prevState.IsConnected == true)
        {
            if(Input.GetButton("BButton"))
                return true;
        }
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.attack);
    }

    /// <summary>
    /// The weapon slot queries read only the keyboard binding and use GetKey, so they report true
    /// on every frame the key is held, not just the first.
    /// </summary>
    public static bool InputWeaponChange1()
    {
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.weaponChange_1);
    }

    public static bool InputWeaponChange2()
    {
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.weaponChange_2);
    }

    public static bool InputWeaponChange3()
    {
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.weaponChange_3);        
    }

    public static bool InputWeaponChange4()
    {
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.weaponChange_4);        
    }

    public static bool InputWeaponChange5()
    {
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.weaponChange_5);        
    }

    public static bool InputWeaponChange6()
    {
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.weaponChange_6);        
    }

    public static bool InputWeaponChange7()
    {
        return Input.GetKey(Singleton<KeyMappingManager>.Instance.weaponChange_7);        
    }
    

}
