/*
 * Builds path-segment lists from a paint style by converting several of its color values to
 * floats, each through ConvertTo with the TagKind.Option15 target, and passing them to
 * GeometryFactory3.
 */
using System.Collections.Generic;

internal sealed class CoordinateListFactory
{
    internal static List<PathSeg> CreatePointList3(IPaintStyle style)
    {
        // Arguments reach CreateHandles in the order focus, hover, pressed.
        float focus = (float)style.GetFocusColor().ConvertTo(TagKind.Option15);
        float hover = (float)style.GetHoverColor().ConvertTo(TagKind.Option15);
        return GeometryFactory3.CreateHandles(focus, hover, (float)style.GetPressedColor().ConvertTo(TagKind.Option15));
    }
    internal static List<PathSeg> CreatePointList6(IPaintStyle style)
    {
        float accent = (float)style.GetAccentColor().ConvertTo(TagKind.Option15);
        float border = (float)style.GetBorderColor().ConvertTo(TagKind.Option15);
        // source is the same style reference; the arguments follow the order accent, border,
        // shadow, edge, active, selected.
        IPaintStyle source = style;
        return GeometryFactory3.CreateRoundedRect(
            accent,
            border,
            (float)source.GetShadowColor().ConvertTo(TagKind.Option15),
            (float)style.GetEdgeColor().ConvertTo(TagKind.Option15),
            (float)style.GetActiveColor().ConvertTo(TagKind.Option15),
            (float)style.GetSelectedColor().ConvertTo(TagKind.Option15)
        );
    }
}
