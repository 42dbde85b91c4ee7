/// <summary>
/// Has no named members, so only cast integers give it values.
/// </summary>
public enum AttackType
{
}
