/// <summary>
/// A named reference to a target element. When the target is not itself a DescendantFonts element,
/// the override registers this reference under "Widths" on the target's DescendantFonts child,
/// leaving any existing entry in place. Resolve copies the name into resolvedName.
/// </summary>
internal sealed class NamedReference : ModelBase
{
    public NamedReference(string name, ReportElement font)
    {
        base.name = name;
        base.target = font;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement font)
    {
        if (base.target.ElementName() != "DescendantFonts")
        {
            ReportElement font2 = null;
            MarkupLoader.FindChildOfType(base.target, "DescendantFonts", out font2);
            if (font2 != null && !font2.Attributes.ContainsKey("Widths"))
            {
                font2.Attributes.Add("Widths", this);
            }
        }
    }

    public override void Resolve()
    {
        base.resolvedName = base.name;
    }
}
