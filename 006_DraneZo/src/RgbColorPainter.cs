/*
 * Operator that sets an RGB color. It installs a DeviceRGB color space on the canvas and builds
 * and removes a path node with it. It also accepts its three components either as separate
 * operands or as one array.
 */
using System.Collections.Generic;

#nullable disable

internal sealed class RgbColorPainter : ValueListBase
{
  protected override void ExecuteCore(PageRenderer2 renderer)
  {
    IImageProcessor colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB);
    renderer.GetCanvas().__ne9ceac9640246c4a1f0fa180().__n70a359818aac6b21c44b5b8c(colorSpace);
    IDataSource2 path = this.BuildNode(renderer.GetContent(), colorSpace);
    this.RemoveNode(path, colorSpace, renderer);
  }

  public override void SetOperators(IList<PdfValue> operands)
  {
    // A single three-element array operand is flattened, so [[0.1 0.2 0.3]] gives three operands.
    // Any other shape, such as a two-element array, is passed on unchanged.
    if (operands.Count == 1 && operands[0].Kind == ValueKind.Array)
    {
      PdfValue value = operands[0];
      PdfValue[] values = value.GetArray();
      if (values.Length == 3)
      {
        base.SetOperators((IList<PdfValue>) values);
        return;
      }
    }
    base.SetOperators(operands);
  }

  public override DraneZo.Operator GetOperator(int index) => (DraneZo.Operator) new DraneZo.Operators.SetRGBColor(index, this);
}
