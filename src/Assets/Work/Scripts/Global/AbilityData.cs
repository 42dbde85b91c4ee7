public class AbilityData
{
    // given to Object_Base.Damaged in place of a weapon number (0-7), so it follows them
    public enum AI_SkillNo
    {
        WE_CANWIN = 8
    }
}
