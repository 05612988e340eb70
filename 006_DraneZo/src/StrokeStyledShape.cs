/*
 * Shape holding stroke settings: three child references and plain values. SetFillBrush sets evph,
 * SetOutlineBrush sets evpg and SetStrokeDash sets evpf. The plain values cover the dash array,
 * dash cap, dash offset, start and end caps, line join, miter limit and thickness. Child
 * references are assigned through evof.cuvq.dlod under a fixed name each, not directly. Copying is
 * split: CopyContentFrom shares the children and dash array, CloneContentFrom copies them, and
 * CopyStateFrom copies the plain values. A new shape starts with miter limit 10 and thickness 1.
 */
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class StrokeStyledShape : vqz
{
internal StrokeStyledShape(ParameterBox box, PathGeometry geometry) : this(box)
{
// this(box) runs first, so the defaults are in place before the dash geometry is attached.
SetStrokeDash(geometry);
}
internal StrokeStyledShape(ParameterBox box) : base(box)
{
evpo = 10f;
evpp = 1f;
}
internal override void AcceptVisitor(IGeometryVisitor visitor)
{
// A false result from the first callback skips style, child traversal and the closing callback.
if(!visitor.__n79a874d4f798bc29c85b1930(this))
return;
ApplyStyle(visitor);
base.eywl(visitor);
visitor.__ne36275772310bade63def17f(this);
}
internal override void ApplyStyle(IGeometryVisitor visitor)
{
base.ApplyStyle(visitor);
// After the base style, non-null children are visited in the order evph, evpg, evpf.
if(evph != null)
{
evph.bpmh(visitor);
}
if(evpg != null)
{
evpg.bpmh(visitor);
}
if(evpf != null)
{
evpf.bpmh(visitor);
}
}
internal override void ApplyPaint(ElementItem item, bool recursive = true)
{
}
internal override void ReleaseBrushes(bool recursive = true)
{
// evpu and evpq are called before the base release, and their results are discarded.
evpu();
evpq();
base.ReleaseBrushes(recursive);
}
public void SetOutlineBrush(SymbolNode brush)
{
evof.cuvq.dlod<SymbolNode>(this, ref evpg, StringTable.bsud(408546171), brush);
}
public void SetStrokeDash(PathGeometry geometry)
{
evof.cuvq.dlod<PathGeometry>(this, ref evpf, StringTable.bsud(408693991), geometry);
}
public void SetFillBrush(SymbolNode brush)
{
evof.cuvq.dlod<SymbolNode>(this, ref evph, StringTable.bsud(408469652), brush);
}
public float[] GetDashArray()
{
return evpi;
}
public void SetDashArray(float[] dashes)
{
evpi = dashes;
}
public Aspose.Page.XPS.XpsModel.XpsDashCap GetDashCap()
{
return evpj;
}
public void SetDashCap(Aspose.Page.XPS.XpsModel.XpsDashCap cap)
{
evpj = cap;
}
public float GetDashOffset()
{
return evpk;
}
public void SetDashOffset(float offset)
{
evpk = offset;
}
public Aspose.Page.XPS.XpsModel.XpsLineCap GetStartCap()
{
return evpm;
}
public void SetStartCap(Aspose.Page.XPS.XpsModel.XpsLineCap cap)
{
evpm = cap;
}
public Aspose.Page.XPS.XpsModel.XpsLineCap GetEndCap()
{
return evpl;
}
public void SetEndCap(Aspose.Page.XPS.XpsModel.XpsLineCap cap)
{
evpl = cap;
}
public Aspose.Page.XPS.XpsModel.XpsLineJoin GetLineJoin()
{
return evpn;
}
public void SetLineJoin(Aspose.Page.XPS.XpsModel.XpsLineJoin join)
{
evpn = join;
}
public float GetMiterLimit()
{
return evpo;
}
public void SetMiterLimit(float limit)
{
evpo = limit;
}
public float GetThickness()
{
return evpp;
}
public void SetThickness(float thickness)
{
evpp = thickness;
}
public StrokeStyledShape CreateCopy()
{
return (StrokeStyledShape)__n4e0370979fa1b01ea8f18545(true, evof, null, -1);
}
internal override void CopyContentFrom(ICopyable source)
{
StrokeStyledShape shape = (StrokeStyledShape)source;
// Results of evpq, evps and evpu pass unchanged through the setters, so both shapes refer to the
// same objects. The dash array is shared as well.
SetOutlineBrush(shape.evpq());
SetStrokeDash(shape.evps());
SetFillBrush(shape.evpu());
evpi = shape.evpi;
base.CopyContentFrom(source);
}
internal override void CloneContentFrom(ICopyable source)
{
StrokeStyledShape shape = (StrokeStyledShape)source;
// Each non-null child is copied into this shape's evof before it is set. A null child in the
// source leaves this shape's reference as it was.
if(shape.evpq() != null)
{
SetOutlineBrush((SymbolNode)shape.evpq().__n4e0370979fa1b01ea8f18545(true, evof));
}
if(shape.evps() != null)
{
SetStrokeDash(shape.evps().CloneGeometry());
}
if(shape.evpu() != null)
{
SetFillBrush((SymbolNode)shape.evpu().__n4e0370979fa1b01ea8f18545(true, evof));
}
if(shape.evpi != null)
{
// The dash array is cloned, so later edits to one shape's array don't affect the other.
evpi = (float[])shape.evpi.Clone();
}
base.CloneContentFrom(source);
}
internal override void CopyStateFrom(ICopyable source)
{
StrokeStyledShape shape = (StrokeStyledShape)source;
// evpi is not copied here, because the content methods handle it.
evpj = shape.evpj;
evpk = shape.evpk;
evpm = shape.evpm;
evpl = shape.evpl;
evpn = shape.evpn;
evpo = shape.evpo;
evpp = shape.evpp;
base.CopyStateFrom(source);
}
internal override void ReleaseResources()
{
// The dash array is dropped, then bpmj is called on each non-null child before the base release.
evpi = null;
if(evpf != null)
{
evpf.bpmj();
}
if(evph != null)
{
evph.bpmj();
}
if(evpg != null)
{
evpg.bpmj();
}
base.ReleaseResources();
}
}
