/// <summary>
/// Wraps a subpath group as a text fragment whose bounds come from the group's GetBounds, keeping
/// the label and closed flag alongside; visitors receive it through VisitLink.
/// </summary>
internal sealed class SubPathItem : TextFragmentBase
{
    internal readonly string Label;
    internal readonly bool Closed;
    internal readonly DraneZo.Vector.SubPathGroup Group;
    public SubPathItem(string op_name, bool is_stroke, DraneZo.Vector.SubPathGroup subpaths, int mcidVal, int structId): base(subpaths.GetBounds(), mcidVal, structId)
    {
        this.Label = op_name;
        this.Closed = is_stroke;
        this.Group = subpaths;

    }
    public override void __n8434553e4cedd6c23429b2a2(IVisitor2 visitor)
    {
        visitor.VisitLink(this);
    }
}
