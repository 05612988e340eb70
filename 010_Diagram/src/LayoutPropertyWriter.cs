/// <summary>
/// Writes a Layout object's settings as XML cell elements through a shared XmlStreamWriter.
/// WriteAll calls the sixteen writers in a fixed sequence, and the element order in the output
/// follows that sequence. Flags go through WriteBoolValueElement. Enum-like settings go through
/// WriteFormulaElement with their formula (Ufe) and their value cast to int. Relationships is
/// written as a string value.
/// </summary>
internal sealed class LayoutPropertyWriter
{
    private Aspose.Diagram.Layout layout;
    /// <summary>
    /// The writer comes from the caller and is only written to here. Its position advances with
    /// every element, so calls on the same writer from outside interleave with this output.
    /// </summary>
    private XmlStreamWriter writer;

    internal LayoutPropertyWriter(Aspose.Diagram.Layout layout, XmlStreamWriter cellCollection)
    {
        this.layout = layout;
        this.writer = cellCollection;
    }


    /// <summary>
    /// Changing the order of these calls reorders the output elements. Leaving a call out drops
    /// that cell from the output.
    /// </summary>
    internal void WriteAll()
    {
        WriteShapePermeableX();
        WriteShapePermeableY();
        WriteShapePermeablePlace();
        WriteShapeFixedCode();
        WriteShapePlowCode();
        WriteShapeRouteStyle();
        WriteConFixedCode();
        WriteConLineJumpCode();
        WriteConLineJumpStyle();
        WriteConLineJumpDirX();
        WriteConLineJumpDirY();
        WriteShapePlaceFlip();
        WriteConLineRouteExt();
        WriteShapeSplit();
        WriteShapeSplittable();
        WriteRelationships();
    }

    internal void WriteShapePermeableX()
    {
        // Element names are not always the property names. ShapePermeableX becomes "Permeable.X",
        // and the Con-prefixed properties become Line-prefixed elements.
        writer.WriteBoolValueElement("Permeable.X", layout.ShapePermeableX);
    }

    internal void WriteShapePermeableY()
    {
        writer.WriteBoolValueElement("Permeable.Y", layout.ShapePermeableY);
    }

    internal void WriteShapePermeablePlace()
    {
        writer.WriteBoolValueElement("Permeable.Place", layout.ShapePermeablePlace);
    }

    internal void WriteShapeFixedCode()
    {
        // The value is cast to int, so the element gets the numeric code of the enum value rather
        // than its name.
        writer.WriteFormulaElement("FixedCode", layout.ShapeFixedCode.Ufe, (int)layout.ShapeFixedCode.Value);
    }

    internal void WriteShapePlowCode()
    {
        writer.WriteFormulaElement("PlowCode", layout.ShapePlowCode.Ufe, (int)layout.ShapePlowCode.Value);
    }

    internal void WriteShapeRouteStyle()
    {
        writer.WriteFormulaElement("RouteStyle", layout.ShapeRouteStyle.Ufe, (int)layout.ShapeRouteStyle.Value);
    }

    internal void WriteConFixedCode()
    {
        // ConFixedCode is written under the element name "LineFixedCode".
        writer.WriteFormulaElement("LineFixedCode", layout.ConFixedCode.Ufe, (int)layout.ConFixedCode.Value);
    }

    internal void WriteConLineJumpCode()
    {
        writer.WriteFormulaElement("LineJumpCode", layout.ConLineJumpCode.Ufe, (int)layout.ConLineJumpCode.Value);
    }

    internal void WriteConLineJumpStyle()
    {
        writer.WriteFormulaElement("LineJumpStyle", layout.ConLineJumpStyle.Ufe, (int)layout.ConLineJumpStyle.Value);
    }

    internal void WriteConLineJumpDirX()
    {
        writer.WriteFormulaElement("LineJumpDirX", layout.ConLineJumpDirX.Ufe, (int)layout.ConLineJumpDirX.Value);
    }

    internal void WriteConLineJumpDirY()
    {
        writer.WriteFormulaElement("LineJumpDirY", layout.ConLineJumpDirY.Ufe, (int)layout.ConLineJumpDirY.Value);
    }

    internal void WriteShapePlaceFlip()
    {
        // Like the others, the flip setting is written as its formula plus its int code.
        writer.WriteFormulaElement("PlaceFlip", layout.ShapePlaceFlip.Ufe, (int) layout.ShapePlaceFlip.Value);
    }

    internal void WriteConLineRouteExt()
    {
        writer.WriteFormulaElement("LineRouteExt", layout.ConLineRouteExt.Ufe, (int) layout.ConLineRouteExt.Value);
    }

    internal void WriteShapeSplit()
    {
        writer.WriteBoolValueElement("Split", layout.ShapeSplit);
    }

    internal void WriteShapeSplittable()
    {
        writer.WriteBoolValueElement("Splittable", layout.ShapeSplittable);
    }

    internal void WriteRelationships()
    {
        // Relationships is written under the element name "IsConnected" as a string.
        writer.WriteStrValueElement("IsConnected", layout.Relationships);
    }

}
