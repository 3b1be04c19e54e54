/// <summary>
/// Whether a mark is plain or a bonus mark; three or more bonus marks in a spin award free spins.
/// </summary>
public enum EExtraMarkType
{
    none,
    bonus
}
