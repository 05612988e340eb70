/*
 * Shape node that keeps an XPS edge mode in eiov, exposes it through GetEdgeMode and SetEdgeMode,
 * and carries it into copies through CopyStateFrom. A visit wraps style and base traversal between
 * two visitor callbacks.
 */
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class EdgeModeShape : vqz
{
internal EdgeModeShape(ParameterBox box) : base(box)
{
// Every new instance starts with eyvc set to thj.Canvas.
eyvc = thj.Canvas;
}
internal override void AcceptVisitor(IGeometryVisitor visitor)
{
// The opening callback runs before style and child traversal, and the closing callback runs after
// them.
visitor.__nd209eae2772c34748b36f90d(this);
ApplyStyle(visitor);
base.eywl(visitor);
visitor.__n2c07ba6e3b0ba5fe498aaf7e(this);
}
internal override void ApplyPaint(ElementItem item, bool recursive = true)
{
}
public Aspose.Page.XPS.XpsModel.XpsEdgeMode GetEdgeMode()
{
return eiov;
}
public void SetEdgeMode(Aspose.Page.XPS.XpsModel.XpsEdgeMode mode)
{
eiov = mode;
}
public EdgeModeShape CreateCopy()
{
return (EdgeModeShape)__n4e0370979fa1b01ea8f18545(true, evof, null, -1);
}
internal override void CopyStateFrom(ICopyable source)
{
EdgeModeShape shape = (EdgeModeShape)source;
eiov = shape.eiov;
base.CopyStateFrom(source);
}
}
