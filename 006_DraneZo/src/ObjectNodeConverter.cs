/*
 * Converts GraphicsPath2 nodes into keyed values on a stream handler's session, and builds them
 * back from a ScopedValueReader. Both directions use the same decoded key strings, so
 * CreateMessage looks up each key that ConfigureResponse writes. The fill rule is always written;
 * every other property is written only when non-null and is applied only when its key is read.
 */
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal sealed class ObjectNodeConverter : HttpMessageHandler
{
  [SpecialName]
  protected override string Name() => StringDecoder2.GetString(1580238528);

  public override bool CanHandle(Node5 node) => node is GraphicsPath2;

  protected override void ConfigureResponse(Node5 node, StreamHandler handler)
  {
    GraphicsPath2 path;
    if (node is GraphicsPath2 source)
      path = source;
    else
      path = null;
    // The fill rule is written unconditionally, before any other property; everything after it may
    // be missing from the output.
    handler.GetSession().WriteValue(StringDecoder2.GetString(1581200157), path.GetFillRule());
    // The tree is written under the same key that CreateMessage reads back as an affine matrix and
    // applies with SetMatrix.
    if (path.GetTree() != null)
      handler.GetSession().WriteValue(StringDecoder2.GetString(1580238741), path.GetTree());
    if (path.GetStrokePaint() != null)
      handler.GetSession().WriteObject(StringDecoder2.GetString(1580887861), path.GetStrokePaint());
    if (path.GetNode() != null)
      handler.GetSession().WriteObject(StringDecoder2.GetString(1580238755), (Node5) path.GetNode());
    if (path.GetFillPaint() != null)
      handler.GetSession().WriteObject(StringDecoder2.GetString(1580887757), path.GetFillPaint());
    if (path.GetClipPath() == null)
      return;
    handler.GetSession().WriteObject(StringDecoder2.GetString(1580676236), path.GetClipPath());
  }

  protected override Node5 CreateMessage(ScopedValueReader reader)
  {
    GraphicsPath2 path = new GraphicsPath2();
    TransformMatrix4 matrix;
    if (reader.TryGetAffineMatrix(StringDecoder2.GetString(1580238741), out matrix))
      path.SetMatrix(matrix);
    GraphicsPath2 content;
    if (reader.TryGetNodeContent(StringDecoder2.GetString(1580238755), out content))
      path.SetNode(content);
    ElementKey clip;
    if (reader.TryGetFillSpec(StringDecoder2.GetString(1580676236), out clip))
      path.SetClipPath(clip);
    StrokeStyle5 fill;
    if (reader.TryGetPenSpec(StringDecoder2.GetString(1580887757), out fill))
      path.SetFillPaint(fill);
    ScaledSource stroke;
    if (reader.TryGetPathSpec(StringDecoder2.GetString(1580887861), out stroke))
      path.SetStrokePaint(stroke);
    // Alternate only seeds the ref argument. SetFillRule runs only when the key is read, so an
    // absent key leaves the new path's own fill rule in place.
    FillMode result = FillMode.Alternate;
    if (reader.TryGetEnum<FillMode>(StringDecoder2.GetString(1581200157), ref result))
      path.SetFillRule(result);
    return path;
  }
}
