/* Stand-in for the keyboard side of Windows' user32.dll: GetAsyncKeyState answers 0x8000 for the
   virtual-key codes that the UnityEngine.Input stand-in reports as held (through SetKeyState). */
static unsigned char held[256];

void SetKeyState(int vkey, int down)
{
    if (vkey >= 0 && vkey < 256)
        held[vkey] = down ? 1 : 0;
}

short GetAsyncKeyState(int vkey)
{
    if (vkey >= 0 && vkey < 256 && held[vkey])
        return (short)0x8000;
    return 0;
}
