/// <summary>
/// Exposes three read-only script properties on a ColorData object, one for each of its channel
/// nodes. BuildBindings pairs each name from the string table with a getter. Each getter reads its
/// DomNode2, returns null when the node is absent, and otherwise wraps the node for the current
/// script engine through ValueConverter.
/// </summary>
internal sealed class ColorChannelBinder : BindingBase<ColorData>
{
    public sealed override string BindingName()
    {
        return StringTable.GetString(-74616797);
    }

    protected override void BuildBindings(BindingContext<ColorData>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.GetString(-74897369), ValueKind.ReadOnly, GetRed, null);
        builder.AddProperty(StringTable.GetString(-74972284), ValueKind.ReadOnly, GetGreen, null);
        builder.AddProperty(StringTable.GetString(-74897390), ValueKind.ReadOnly, GetBlue, null);
    }

    /// <summary>
    /// The three getters differ only in which ColorData member they read, so any change to the
    /// wrapping step has to be made in all three.
    /// </summary>
    private BindingValue GetRed(ColorData target)
    {
        DomNode2 node = target.Red;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }

    private BindingValue GetGreen(ColorData target)
    {
        DomNode2 node = target.Green;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }

    private BindingValue GetBlue(ColorData target)
    {
        DomNode2 node = target.Blue;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }
}
