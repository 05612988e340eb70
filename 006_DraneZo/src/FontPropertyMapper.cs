/// <summary>
/// Picks one component of a font value according to the requested property. Font size, family, line
/// height, style, variant and weight map to components 0 through 5 in that order, so the value's
/// component list must follow the same order. For example, a weight request returns
/// GetComponents()[5].
/// </summary>
internal sealed class FontPropertyMapper : NodeResolver2
{
    public sealed override Value2 ResolveNode(int propertyId, Value2 value, ResolverNode resolver, ParseContext context)
    {
        int index = -1;
        switch ((PropertyId)propertyId)
        {
            case PropertyId.PR_FONT_SIZE:
            {
                index = 0;
                break;
            }
            case PropertyId.PR_FONT_FAMILY:
            {
                index = 1;
                break;
            }
            case PropertyId.PR_LINE_HEIGHT:
            {
                index = 2;
                break;
            }
            case PropertyId.PR_FONT_STYLE:
            {
                index = 3;
                break;
            }
            case PropertyId.PR_FONT_VARIANT:
            {
                index = 4;
                break;
            }
            case PropertyId.PR_FONT_WEIGHT:
            {
                index = 5;
                break;
            }
        }

        var result = value.GetComponents()[index];

        return result;
    }
}
