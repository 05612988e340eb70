/*
 * Resolve turns the stored string into ResolvedColor. One keyword gives Transparent. Another
 * keyword reads an attribute from the target's context and parses it. Any other value is parsed in
 * lower case when IsColorLiteral accepts it. If no case applies, ResolvedColor keeps its default.
 */
using System.Drawing;

internal sealed class ColorValue7 : ModelBase
{
    public Color ResolvedColor;

    public ColorValue7(string value, ReportElement target)
    {
        this.value = value;
        this.target = target;
        isActive = true;
    }

    public override void Resolve()
    {
        if (value.Equals(StringDecoder2.GetString(1580718173)))
        {
            ResolvedColor = Color.Transparent;
            return;
        }

        if (value.Equals(StringDecoder2.GetString(1580722336)))
        {
            string attribute = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580696711));
            // If the attribute is missing or empty, ResolvedColor is left unchanged.
            if (UtilityHelpers.HasLength(attribute))
            {
                ResolvedColor = UnitParser.ParseColor(StringDecoder2.GetString(1580696711), attribute, target.Context.RootNode);
            }

            return;
        }

        if (IsColorLiteral(value))
        {
            ResolvedColor = UnitParser.ParseColor(StringDecoder2.GetString(1580696711), value.ToLower(), target.Context.RootNode);
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// Text counts as a literal if it contains either marker substring, or if its lower-cased form
    /// equals an entry in RgbColor.ColorNames.
    /// </summary>
    public static bool IsColorLiteral(string text)
    {
        if (text.IndexOf(StringDecoder2.GetString(1580711850)) > -1 || text.IndexOf(StringDecoder2.GetString(1580679879)) > -1)
        {
            return true;
        }

        foreach (string name in RgbColor.ColorNames)
        {
            if (text.ToLower().Equals(name))
            {
                return true;
            }
        }

        return false;
    }
}
