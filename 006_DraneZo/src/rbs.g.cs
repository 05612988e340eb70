using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("Counter")]
[Scope(ElementKind.Default)]
internal sealed class CounterDefinition : ObservableModel
{
    private string identifier;
    private string listStyle;
    private string separator;

    internal CounterDefinition(string identifier, string listStyle, string separator)
    {
        this.identifier = identifier;
        this.listStyle = listStyle ?? StringDecoder2.GetString(1580449328);
        this.separator = separator;
    }

    [Tag("identifier")]
    public string Identifier
    {
        get
        {
            return identifier;
        }
    }

    [Tag("listStyle")]
    public string ListStyle
    {
        get
        {
            return listStyle;
        }
    }

    [Tag("separator")]
    public string Separator
    {
        get
        {
            return separator;
        }
    }
}
