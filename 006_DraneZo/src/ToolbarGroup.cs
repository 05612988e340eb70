/// <summary>
/// A toolbar group whose start and end items are built from the page context and two looked-up
/// names. The config is passed along only when it is a ScriptValue, and null is passed otherwise.
/// </summary>
internal sealed class ToolbarGroup : ToolbarGroupBase
{
    public ToolbarGroup(IPageContext2 context, ConfigContext config, string name)
        : base(context, config, name)
    {
        ScriptValue scriptValue = null;
        ScriptValue value;
        if ((value = (object)config as ScriptValue) != null)
        {
            scriptValue = value;
        }

        SetStartItem(new ArrayBuiltins(context, StringTable5.Lookup(-844386645), scriptValue));
        SetEndItem(new ArrayBuiltins(context, StringTable5.Lookup(-844386399), scriptValue));
    }
}
