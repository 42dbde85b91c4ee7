/// <summary>
/// Four languages with explicit values 0 to 3.
/// </summary>
public enum LangType
{
    Kor = 0,
    Eng = 1,
    Jpn = 2,
    Chn = 3
}
