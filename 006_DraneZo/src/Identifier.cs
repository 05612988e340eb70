/// <summary>
/// Provides a single fixed name. Names wraps it in a one-element array, HasItems returns true, and
/// Collect ignores its key and keeps the first list item as owner. Owner stays null until Collect
/// runs.
/// </summary>
internal sealed class Identifier :RankedBase, ISymbolProvider
{
    private string name;
    private string[] names;
    private LayoutNode9 owner;

    public Identifier(string value)
    {
        name = value;
        names = new string[] { value };
    }

    public string GetName()
    {
        return name;
    }

    public string[] Names()
    {
        return names;
    }

    public LayoutNode9 GetOwner()
    {
        return owner;
    }

    public bool HasItems()
    {
        return true;
    }

    public void Collect(string key, System.Collections.Generic.List<LayoutNode9> items)
    {
        owner = items[0];
    }

    public override string GetLabel()
    {
        return StringDecoder2.GetString(1579568912);
    }
}
