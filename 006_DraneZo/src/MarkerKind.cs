/// <summary>
/// Pairs an integer code with a name fixed at construction. Four shared instances carry codes 0 to
/// 3 with names from the string table; ToString returns the name and GetCode the number. Because
/// Equals is not overridden, instances compare by reference.
/// </summary>
internal sealed class MarkerKind {
    private string name;
    private int code;

    public MarkerKind(int code, string name)
    {
        this.name = name;
        this.code = code;
    }

    public static readonly MarkerKind Second = new MarkerKind(2, StringTable2.GetString2(2122063406));
    public static readonly MarkerKind First = new MarkerKind(1, StringTable2.GetString2(2122062350));
    public static readonly MarkerKind None = new MarkerKind(0, StringTable2.GetString2(2122062232));
    public static readonly MarkerKind Third = new MarkerKind(3, StringTable2.GetString2(2122156133));

    public override string ToString()
    {
        return name;
    }

    public int GetCode()
    {
        return code;
    }
}
