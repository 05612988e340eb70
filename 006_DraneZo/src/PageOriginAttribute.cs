/// <summary>
/// Holds a page-origin attribute, picked up through VisitNode. It can be applied to a render
/// context as the page origin, or written back out followed by code 117.
/// </summary>
internal sealed class PageOriginAttribute : AttributeValue2
{
    #region Fields
    private Attribute3 origin;
    #endregion

    #region Public/Internal Methods
    public override void ApplyEntry(RenderContext2 context)
    {
        // The cast throws if the context does not implement IIndexedCollection. When there is no
        // origin, nothing is changed.
        IIndexedCollection target = (IIndexedCollection)context;
        if (origin != null)
        {
            float[] pair = AttributeValue2.GetFloatPair(origin);
            float x = pair[0];
            float y = pair[1];
            target.GetGraphicsState().GetPageState().SetPageOrigin(new System.Drawing.PointF(x, y));
            target.SetOriginChanged(true);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return AttributeValue2.ToHexString(117);
    }

    public override void WriteTo(Emitter4 emitter)
    {
        AttributeValue2.WriteAttribute(origin, emitter);
        emitter.WriteCode(117);
    }

    protected internal override void VisitNode(Attribute3 attribute)
    {
        // Attributes with any other name are ignored, and a later PageOrigin attribute replaces an
        // earlier one.
        if (attribute.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.PageOrigin)
        {
            origin = attribute;
        }
    }

    public Attribute3 GetOrigin()
    {
        return origin;
    }

    public void SetOrigin(Attribute3 value)
    {
        origin = value;
    }
    #endregion
}
