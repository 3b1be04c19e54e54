/// <summary>
/// One reel mark: its name, its pay per bet line, and whether it is a plain or a bonus mark.
/// </summary>
public class MarkInfo
{
    public string name;
    public float pay;
    public EExtraMarkType markType;

    public MarkInfo(string name, float pay, EExtraMarkType markType = EExtraMarkType.none)
    {
        this.name = name;
        this.pay = pay;
        this.markType = markType;
    }
}
