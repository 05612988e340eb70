using System;

/// <summary>
/// Binds a writable color-profile string and a read-only colors node.
/// </summary>
internal sealed class ColorProfileBuilder : BindingBase<poa>
{
    public override string ElementName()
    {
        return StringTable.xmn(-74619844);
    }
    protected override void DefineAttributes(BindingContext<poa>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74619870), ValueKind.ReadWrite, new Func<poa, BindingValue>(this.GetColorProfile), new Action<poa, BindingValue>(this.SetColorProfile));
        builder.fazh(StringTable.xmn(-74619823), ValueKind.ReadOnly, new Func<poa, BindingValue>(this.GetColors), null);
    }
    private BindingValue GetColorProfile(poa element)
    {
        return fazb(element.ColorProfile);
    }
    private void SetColorProfile(poa element, BindingValue value)
    {
        // The script value is converted to a string; ChangeType returns null for null input.
        element.ColorProfile = (string)Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetColors(poa element)
    {
        DomNode2 colors = element.Colors;
        if (colors == null)
        {
            // A missing colors node reaches the script as null instead of a converted value.
            return null;
        }
        return ValueConverter.cill(colors, bybm()).cilj();
    }
}
