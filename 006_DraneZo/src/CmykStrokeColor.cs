/*
 * Stroke-color operator for DeviceCMYK. It registers the CMYK profile in the page resources,
 * converts the painter's current color into that space, fills the painters with it, and creates
 * SetCMYKColorStroke operators.
 */
using System.Drawing.Imaging;
using DraneZo.Operators;

internal sealed class CmykStrokeColor : ColorOperatorBase
{
    protected override void Apply(GraphicsState4 painter)
    {
        IBufferOperations profile = PdfObjectFactory.GetProfile(ColorSpaceKind4.DeviceCMYK);
        painter.GetPage().GetResources().AddOrSubstitute(profile);
        IAnnotationCollection2 color = ConvertColor(painter.GetColor(), profile);
        FillPainters(color, profile, painter);
    }

    public override DraneZo.Operator CreateOperator(int id)
    {
        return new SetCMYKColorStroke(id, this);
    }
}
