/// <summary>
/// Holds a name, label and order that are set once in the constructor and read through getters, and
/// passes 0 and 21 to Pair6.
/// </summary>
internal sealed class NamedEntry4 : Pair6
{
    private string name;
    private string label;
    private int order;

    public NamedEntry4(string name, string label, int order) : base(0, 21)
    {
        this.name = name;
        this.order = order;
        this.label = label;
    }

    public string GetName()
    {
        return name;
    }

    public string GetLabel()
    {
        return label;
    }

    public int GetOrder()
    {
        return order;
    }
}
