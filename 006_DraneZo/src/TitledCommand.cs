/// <summary>
/// Toolbar group whose constructor adds one string-function library built from the page context.
/// </summary>
internal sealed class TitledCommand : ToolbarGroupBase
{
    public TitledCommand(IPageContext2 a, ConfigContext b, string c) : base(a, b, c)
    {
        AddLibrary(new StringFunctionLibrary(a, StringTable5.Lookup(-844386645), (object)b as ScriptValue));
    }
}
