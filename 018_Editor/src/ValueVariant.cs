/// <summary>
/// Defines nine static CssProperty instances built with "CounterType" and list-style keywords such
/// as decimal, lower-alpha and disc, and matches an HTML node against them. FindMatching walks the
/// instances that CssProperty.EnumerateAll yields and reads the node attribute named by each
/// instance's GetKey through ilb. It returns the first instance whose compared value equals that
/// attribute's value, in enumeration order, or null when none match.
/// </summary>
internal sealed class ValueVariant : CssProperty
{
    private ValueVariant(string value) : base("CounterType", value)
    {
    }
    public ValueVariant()
    {
    }

    public static readonly ValueVariant Variant1 = new ValueVariant("decimal");

    public static readonly ValueVariant Variant2 = new ValueVariant("decimal-leading-zero");

    public static readonly ValueVariant Variant3 = new ValueVariant("lower-alpha");

    public static readonly ValueVariant Variant4 = new ValueVariant("upper-alpha");

    public static readonly ValueVariant Variant5 = new ValueVariant("lower-latin");

    public static readonly ValueVariant Variant6 = new ValueVariant("upper-latin");

    public static readonly ValueVariant Variant7 = new ValueVariant("none");

    public static readonly ValueVariant Variant8 = new ValueVariant("upper-latin");

    public static readonly ValueVariant Variant9 = new ValueVariant("disc");

    internal static ValueVariant FindMatching(HtmlNode doc)
    {
        foreach (var type in CssProperty.EnumerateAll<ValueVariant>())
        {
            var default_style = doc.GetAttributes().ilb(type.GetKey());
            if (default_style != null && type.__neff3ce5aaf12129c92b7d90b() == default_style.__neff3ce5aaf12129c92b7d90b())
            {
                return type;
            }
        }

        return null;
    }
}
