/*
 * Scope node whose GetKind returns 4 and whose visit makes a single visitor callback, with no
 * child traversal. CreateClone calls evom, builds a new instance on the given box and copies only
 * state, so the deep flag has no effect.
 */
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class PartSnapshot : ScopeNode
{
internal override void AcceptVisitor(IGeometryVisitor visitor)
{
visitor.__n39b72acc52674fedff4b141b(this);
}
[System.Runtime.CompilerServices.SpecialName]
internal override int GetKind()
{
return 4;
}
public PartSnapshot CreateCopy()
{
return (PartSnapshot)__n4e0370979fa1b01ea8f18545(true, evof);
}
internal override ICopyable CreateClone(bool deep, ParameterBox box)
{
evom();
PartSnapshot copy = new PartSnapshot(box);
copy.CopyStateFrom(this);
return copy;
}
}
