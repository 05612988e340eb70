/*
 * Sets a DeviceRGB colour on the graphics state and creates SetRGBColor operators for it.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class RgbColorState : ColorOperatorBase
{
    protected override void ApplyRgbColor(GraphicsState4 state)
    {
        // The DeviceRGB space is put on the state first, and then ccmk and ccmm use that same
        // space object to build and apply the colour.
        IBufferOperations deviceRgbColorSpace = PdfObjectFactory.fqap(ColorSpaceKind4.DeviceRGB);
        state.ebve().__nbacb9efea5ff1278733866ee().__n0a1d8f2117283ed6c22e7678(deviceRgbColorSpace);
        IAnnotationCollection2 colorState = ccmk(state.ebvh(), deviceRgbColorSpace);
        ccmm(colorState, deviceRgbColorSpace, state);
    }
    public override void UnwrapOperands(IList<OperandValue> operands)
    {
        // A single array of exactly three items is unwrapped into three operands, so [r g b] reads
        // like r g b; any other input is passed on unchanged.
        if (operands.Count == 1 && operands[0].eftv == DashElementKind.Array)
        {
            OperandValue operand = operands[0];
            OperandValue[] items = operand.efue();
            if (items.Length == 3) {
                base.UnwrapOperands(items);
                return;
            }
        }

        base.UnwrapOperands(operands);
    }
    public override Operator CreateOperator(int index)
    {
        return new SetRGBColor(index, this);
    }
}
