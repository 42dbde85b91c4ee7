/// <summary>
/// Four obstacle kinds; Default is the enum's zero value.
/// </summary>
public enum ObstacleType
{
    Default,
    OnlyPlayer,
    OnlyMonster,
    isWaterfall
}
