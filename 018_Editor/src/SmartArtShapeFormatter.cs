/*
 * Styles an Aspose.Slides SmartArt shape from this SmartArtShape: other components are ignored,
 * the fill is applied, the outline gets no fill, and the text goes to a TextFrameShapeAdapter.
 */
using Aspose.Slides;

internal sealed class SmartArtShapeFormatter : SmartArtShape, ISlideTextBinder
{

  public SmartArtShapeFormatter(ShapeBase2 shape, NodeWrapper node)
    : base(shape, node)
  {
  }

  public void BindText(ISlideComponent component, ITextFrame textFrame = null)
  {
    Aspose.Slides.SmartArt.ISmartArtShape smartArt = component as Aspose.Slides.SmartArt.ISmartArtShape;
    if (smartArt == null) {
      return;
    }
    
    FillApplier.ApplyFill(smartArt.FillFormat, this);
    smartArt.LineFormat.FillFormat.FillType = FillType.NoFill;
    // Text binding is skipped when the first child element is not an Element3.
    Element3 innerElement = GetShape().FirstElementChild() as Element3;
    if (innerElement != null) {
      new TextFrameShapeAdapter(this, innerElement).BindText(smartArt, GetParent2().GetNode().TextFrame);
    }
  }
}
