/// <summary>
/// Base for ranked items: exposes a numeric code set by subclasses and a label they supply.
/// </summary>
internal abstract class RankedBase : IIdentified
{
    protected int code;

    public abstract string GetLabel();

    public int GetCode()
    {
        return code;
    }
}
