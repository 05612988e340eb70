/// <summary>
/// Keeps the ClipRegion attribute picked out by VisitNode, writes it back followed by the value
/// 103, and on ApplyEntry switches clipping on for the context's target page or form. OperatorName
/// returns the hex form of that same 103.
/// </summary>
internal sealed class ClipRegionOperator : AttributeValue2
{
    private Attribute3 clipRegion;

    /// <summary>
    /// Both branches run the same steps on different target types: make sure a clip state exists,
    /// drop it when a clip path is flagged but none is collected, otherwise begin clipping, merge
    /// any collected paths and choose the mode. Without a stored attribute nothing changes.
    /// </summary>
    public override void ApplyEntry(RenderContext2 a)
    {
        var gotClip = (IIndexedCollection)a;
        // A ClipShape context is expected to target a Page2; any other context must target a Form2
        // or the cast below throws.
        if (gotClip is ClipShape)
        {
            var property = (Page2)gotClip.GetTarget();
            if (this.clipRegion != null)
            {
                if (property.GetClipState() == null)
                    property.CreateClipState();
                // A target that reports a clip path but holds none loses its clip state entirely,
                // so nothing is clipped.
                if (property.HasClipPath() && property.GetClipPaths().Count == 0)
                {
                    property.SetClipState(null);
                }
                else
                {
                    property.BeginClip();
                    if (property.GetClipPaths().Count > 0)
                        property.MergeClipPaths();
                    var numOfComp = AttributeValue2.GetIntValue(this.clipRegion);
                    property.GetClipState().SetEnabled(true);
                    // Only an integer value of exactly 1 selects Single; 0, 2 or any other value
                    // gives Multiple.
                    if (numOfComp == 1)
                        property.GetClipState().SetMode(ClipMode2.Single);
                    else
                        property.GetClipState().SetMode(ClipMode2.Multiple);
                }
            }
        }
        else
        {
            var form = (Form2)gotClip.GetTarget();
            if (this.clipRegion == null)
                return;
            if (form.GetClipState() == null)
                form.CreateClipState();
            if (form.HasClipPath() && form.GetClipPaths().Count == 0)
            {
                form.SetClipState(null);
            }
            else
            {
                form.BeginClip();
                if (form.GetClipPaths().Count > 0)
                    form.MergeClipPaths();
                var numOfComp = AttributeValue2.GetIntValue(this.clipRegion);
                form.GetClipState().SetEnabled(true);
                if (numOfComp == 1)
                    form.GetClipState().SetMode(ClipMode2.Single);
                else
                    form.GetClipState().SetMode(ClipMode2.Multiple);
            }
        }
    }

    public override string OperatorName()
    {
        return AttributeValue2.ToHexString(103);
    }

    public override void Write(Emitter4 a)
    {
        // The attribute is written before the 103 value, so the two always appear in that order.
        AttributeValue2.WriteAttribute(this.clipRegion, a);
        a.Emit(103);
    }

    /// <summary>
    /// Attributes with any other name are ignored, and a later ClipRegion replaces an earlier one.
    /// </summary>
    protected internal override void VisitNode(Attribute3 a)
    {
        if (a.GetName() != Aspose.Pcl.Creader.Attr.AttrName.ClipRegion)
            return;
        this.clipRegion = a;
    }

    public Attribute3 GetClipRegion() => this.clipRegion;

    public void SetClipRegion(Attribute3 a) => this.clipRegion = a;
}
