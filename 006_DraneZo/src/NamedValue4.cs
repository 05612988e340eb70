/// <summary>
/// Holds a name and an optional alias that cannot change after construction. The one-argument
/// constructor leaves the alias null, which GetAlias then returns.
/// </summary>
internal sealed class NamedValue4
{
    private string name;
    private string alias;

    internal NamedValue4(string name)
    {
        this.name = name;
    }

    internal NamedValue4(string name, string alias) : this(name)
    {
        this.alias = alias;
    }

    internal string GetName()
    {
        return name;
    }

    internal string GetAlias()
    {
        return alias;
    }
}
