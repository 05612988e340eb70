/// <summary>
/// Pairs an integer code with a display name, with four shared instances coded 0 to 3. ToString
/// returns the name and GetCode returns the code. Instances are compared by reference, since
/// equality is not overridden.
/// </summary>
internal sealed class OptionKind
{
    private string name;
    private int code;

    public OptionKind(int code, string name)
    {
        this.name = name;
        this.code = code;
    }

    public static readonly OptionKind Secondary = new OptionKind(2, StringTable5.Lookup(-844773114));
    public static readonly OptionKind Primary = new OptionKind(1, StringTable5.Lookup(-844772058));
    public static readonly OptionKind Default = new OptionKind(0, StringTable5.Lookup(-844774772));
    public static readonly OptionKind Tertiary = new OptionKind(3, StringTable5.Lookup(-844868219));

    public override string ToString()
    {
        return this.name;
    }

    public int GetCode()
    {
        return this.code;
    }
}
