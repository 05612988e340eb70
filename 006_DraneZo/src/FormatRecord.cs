/// <summary>
/// Mutable record of eighteen public fields, two strings and sixteen ints, with no behavior; every
/// int starts at zero and both strings at null until set.
/// </summary>
internal sealed class FormatRecord
{
    public int Index;
    public string Name;
    public string Label;
    public int Code;
    public int Type;
    public int Size;
    public int Offset;
    public int Weight;
    public int Style;
    public int Kind;
    public int Level;
    public int Order;
    public int Count;
    public int Limit;
    public int Tag;
    public int Group;
    public int Mark;
    public int Flags;
}
