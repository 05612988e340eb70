/// <summary>
/// Abstract tree node that sends visitors to VisitText unless a subclass overrides this.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ScopeAttribute(global::ElementKind.ADM)]
internal abstract class VisitableNode2 : global::TreeNode18
{
    public override void __n8434553e4cedd6c23429b2a2(global::NodeVisitor7 visitor)
    {
        visitor.VisitText(this);
    }
}
