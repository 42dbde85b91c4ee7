// Stand-in for XInputDotNetPure (XInput gamepads on Windows): no pad is ever connected, so vibration goes nowhere.
namespace XInputDotNetPure
{
    public enum PlayerIndex { One = 0, Two = 1, Three = 2, Four = 3 }

    public struct GamePadState
    {
        public bool IsConnected { get { return false; } }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex) { return new GamePadState(); }
        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor) { }
    }
}
