/*
 * Abstract COM-visible base that re-declares the inherited Apply as abstract, so each concrete
 * subclass must implement it.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKind(ApiLevel.Level1)]
internal abstract class ActionBase : yqv
{
    public abstract override void Apply(grh target);
}
