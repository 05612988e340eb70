/*
 * Sets a gray stroke colour. It registers a DeviceGray colour space on the renderer's canvas,
 * builds a node in that space from the renderer's content and appends it. GetOperator maps the
 * operator to SetGrayStroke.
 */
using System.Collections.Generic;

internal sealed class GrayStrokeColorOperator : ValueListBase
{
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        // A new colour space is created and added to the canvas each time ExecuteCore runs.
        var colorSpaceGray = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceGray);
        renderer.GetCanvas().GetColorSpaces().Add(colorSpaceGray);

        var node = BuildNode(renderer.GetContent(), colorSpaceGray);
        AppendNode(node, colorSpaceGray, renderer);
    }

    public override void SetOperators(IList<PdfValue> components)
    {
        // Three nearly equal numeric components stand for a single gray level, so they are
        // collapsed into one operand, and only that operand reaches the base call.
        if (components.Count == 3)
        {
            var first = components[0];
            var second = components[1];
            var third = components[2];
            if (first.IsNumber())
            {
                if (second.IsNumber() && third.IsNumber()
                    && CommonHelpers.IsWithinEpsilon(first.GetDouble(), second.GetDouble())
                    && CommonHelpers.IsWithinEpsilon(second.GetDouble(), third.GetDouble()))
                {
                    // The recursive call sees a list of one element, so it passes straight to the
                    // base call. Example: (0.5, 0.5, 0.5) becomes (0.5).
                    SetOperators(new PdfValue[] { first });
                    return;
                }
            }
        }

        // Anything else reaches the base unchanged: a count other than three, a non-numeric
        // component, or values that differ beyond epsilon.
        base.SetOperators(components);
    }

    public override DraneZo.Operator GetOperator(int operatorIndex)
    {
        return new DraneZo.Operators.SetGrayStroke(operatorIndex, this);
    }
}
