/*
 * Base for brushes of the pattern category that write their attributes through an AttributeWriter.
 * The constructor builds a BrushData and a BrushPainter tied to this brush, and keeps a matrix
 * made from the document state's current matrix. Create chooses the concrete subclass from the
 * source's Type. WriteTransform combines the subclass transform with the kept matrix.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Numerics;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Xml.Serialization;

internal abstract class BrushPaintBase : FunctionObject
{
  protected BrushData brushData;
  protected BrushPainter painter;
  /// <summary>
  /// Built from the document state's matrix at construction time. WriteTransform prepends it to the
  /// subclass transform.
  /// </summary>
  private readonly IMatrix baseMatrix;
  
  protected abstract int GetRepeatCount();
  
  /// <summary>
  /// May return null. WriteTransform then writes a fixed pixel-to-point scale in place of a
  /// combined matrix.
  /// </summary>
  protected abstract IMatrix GetTransform();
  
  internal BrushPaintBase(DocumentContext5 context)
    : base(context)
  {
    this.brushData = new BrushData(context);
    // brushData is created first because the painter is given it, along with this brush.
    this.painter = new BrushPainter(this.context, this.brushData, this);
    this.baseMatrix = ((IGraphicsBackend)this.context.GetStyles()).CreateMatrix(this.context.GetDocumentState().GetMatrix().Clone());
  }
  
  internal override void WriteProperties(AttributeWriter writer)
  {
    writer.WriteAttribute(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845088647));
    // The second attribute is the repeat count the subclass reports.
    writer.WriteAttribute(StringTable5.Lookup(-845088758), this.GetRepeatCount());
  }
  
  internal static BrushPaintBase Create(ITypedObject source, DocumentContext5 context)
  {
    switch (source.Type)
    {
      case BrushKind.Texture:
        return new TextureBrush2(context, (TextureBrushSource)source);
      case BrushKind.LinearGradient:
        return new LinearGradientBrush2(context, (IPageLayout)source);
      default:
        // Any other source type is rejected here; no default brush is built.
        throw new System.NotSupportedException(StringTable5.Lookup(-844913430));
    }
  }
  
  protected void WriteTransform(AttributeWriter writer)
  {
    IMatrix matrix;
    // With no subclass transform, a uniform scale of one pixel in points is written and the base
    // matrix is left out. Otherwise the subclass matrix is cloned and the base matrix is prepended
    // to the clone.
    if (this.GetTransform() == null)
    {
      float scale = (float)UnitConversion.PixelsToPoints(1d);
      matrix = ((IGraphicsBackend)this.context.GetStyles()).CreateMatrix(scale, 0.0f, 0.0f, scale, 0.0f, 0.0f);
    }
    else
    {
      matrix = this.GetTransform().Clone();
      matrix.Multiply(this.baseMatrix, MatrixOrder2.Prepend);
    }
    writer.WriteAttribute(StringTable5.Lookup(-845087354), matrix);
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  internal override BrushCategory GetBrushCategory()
  {
    // Every subclass reports the pattern category unless it overrides this.
    return BrushCategory.Pattern;
  }
}
