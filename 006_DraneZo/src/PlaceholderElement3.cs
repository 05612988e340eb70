/*
 * Defines an element that measures as empty and allows no wrapping. When asked to draw, it renders
 * content from a ValueElement found under its grandparent: an ImageElement6 child is drawn
 * directly, and otherwise the value string is placed as a LabelShape2 clip element.
 */
using System.Drawing;

internal sealed class PlaceholderElement3 : ParagraphLayout4
{
    internal override ConfigNode ParentNode()
    {
        return new PlaceholderElement3();
    }

    internal static string GetTitle()
    {
        return "UNIT_TEST";
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetTitle();
    }

    internal override string[] GetChildNames()
    {
        return new string[]
        {
            DrawingElement2.GetTypeName(), CharacterTable.byvy(), MeasurementProvider.GetTitle(),
        };
    }

    protected override bool AllowWrapping()
    {
        return false;
    }

    internal override System.Drawing.SizeF MeasureWithBounds(ContainerNode2 page, IGlyphMetrics processor)
    {
        return System.Drawing.SizeF.Empty;
    }

    internal override StyledElement3 CreateAltLayout(System.Drawing.RectangleF base_rect,
        float user_unit)
    {
        return null;
    }

    public override void DrawImageAt(StyledElement3 pageSize, StyledElement3 paperSize,
        ContentWriter7 pageLayout, System.Drawing.PointF location, System.Drawing.SizeF size)
    {
        // The state element is added before any lookup, so it is added even when no ValueElement
        // is found and nothing else is drawn.
        pageLayout.AddStateElement(pageSize);
        
        ValueElement text = GetParent().GetParent()
            .FindByTag(ValueElement.GetTypeKey()) as ValueElement; 
        if (text != null)
        {
            ImageElement6 ops = text.GetChildren() 
                .gfqp(ImageElement6.GetElementName()) as ImageElement6; 
            if (ops != null)
            {
                // An image child takes precedence; returning here skips the text fragment.
                ops.Draw(pageLayout, location, size);
                return;
            }

            LabelShape2 textFrag = new LabelShape2(location, GetDisplayPath(), size); 
            textFrag.SetText(text.GetValueString()); 
            textFrag.GetResources()[@"test"] = text.GetValueString(); 
            pageLayout.AddClipElement(textFrag); 
        }
    }
}
