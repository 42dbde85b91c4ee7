/// <summary>
/// Serializable save state: new-game flag, play time and saved scene name.
/// </summary>
[System.Serializable]
public struct SaveData
{
    public bool b_isNewGame;
    public int n_PlayTime;
    public string str_SavedScene;
}
