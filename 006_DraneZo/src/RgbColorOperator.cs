/*
 * Prepares the stroking color against device RGB during initialization, and builds SetRGBColor
 * operators that hold a color item and this instance.
 */
using DraneZo.Operators;

internal sealed class RgbColorOperator : OperatorBase
{
    protected override void CustomInitialize(ContentContext graphicsState)
    {
        ColorSpace cs = ColorSpaceFactory.GetDeviceColorSpace(ColorSpace2.DeviceRGB);
        graphicsState.GetStrokingColorSpace().GetIccBasedColorSpace().SetAlternateSpaceIfNone(cs);
        // The same device RGB space object feeds both GetIntermediateColor and SetTrueColor, so
        // both steps work in one space.
        IPathSource intermediateColor = GetIntermediateColor(graphicsState.GetStrokingColor(), cs);
        SetTrueColor(intermediateColor, cs, graphicsState);
    }

    public override DraneZo.Operator CreateColorOperator(int colorItem)
    {
        var colorItemCopy = colorItem;
        return new SetRGBColor(colorItemCopy, this);
    }
}
