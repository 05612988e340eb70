/// <summary>
/// Applies a clip rectangle to the page or form that owns the current collection, and writes its
/// two operands back out followed by operator code 104. VisitNode captures the ClipRegion and
/// BoundingBox attributes, and ApplyEntry does nothing without a bounding box. A ClipShape
/// collection treats its container as a Page2, and any other collection treats it as a Form2. Both
/// branches create a clip path if it is missing, draw the rectangle between SaveState and
/// RestoreState, commit the clip and flag the change. A clip region then activates the path: value
/// 1 selects Exterior, and any other value selects Interior.
/// </summary>
internal sealed class ClipBoundsHandler : AttributeValue2
{
    private Attribute3 clipRegion;
    
    private Attribute3 boundingBox;
    
    public override void ApplyEntry(RenderContext2 context)
    {
        // The cast runs before the bounding-box check, so the context must implement
        // IIndexedCollection even when nothing gets applied.
        IIndexedCollection collection = (IIndexedCollection) context;
        if (this.boundingBox == null)
        {
            return ;
        }
        if (collection is ClipShape)
        {
            Page2 page = (Page2) collection.GetContainer();
            if (page.GetClipPath() == null)
            {
                page.CreateClipPath();
            }
            // GetClampedRectangle turns the four floats from the bounding box into a rectangle,
            // using the context's graphics.
            float[] bounds = AttributeValue2.GetFloatQuad(boundingBox);
            System.Drawing.RectangleF rectangle = AttributeValue2.GetClampedRectangle(bounds, context.GetGraphics());
            // RestoreState runs before CommitClip, so state changes made while drawing are undone
            // before the clip is committed.
            collection.GetGraphics().SaveState();
            ((IDrawContext)context.GetGraphics()).DrawRectangle(rectangle, true);
            collection.GetGraphics().RestoreState();
            page.CommitClip();
            collection.SetClipChanged(true);
            if (clipRegion != null)
            {
                int num = AttributeValue2.GetIntValue(clipRegion);
                page.GetClipPath().SetActive(true);
                // Only the integer 1 gives Exterior; 0, 2 or any other value falls through to
                // Interior.
                if (num == 1)
                {
                    page.GetClipPath().SetMode(ClipMode2.Exterior);
                    return ;
                }
                page.GetClipPath().SetMode(ClipMode2.Interior);
                return ;
            }
            return ;
        }
        Form2 form = (Form2) collection.GetContainer();
        if (form.GetClipPath() == null)
        {
            form.CreateClipPath();
        }
        float[] formBounds = AttributeValue2.GetFloatQuad(boundingBox);
        System.Drawing.RectangleF formRectangle = AttributeValue2.GetClampedRectangle(formBounds, context.GetGraphics());
        collection.GetGraphics().SaveState();
        ((IDrawContext)context.GetGraphics()).DrawRectangle(formRectangle, true);
        collection.GetGraphics().RestoreState();
        form.CommitClip();
        collection.SetClipChanged(true);
        // Without a clip region the clip is still committed and flagged, but its active flag and
        // mode are left as they were.
        if (this.clipRegion == null)
        {
            return ;
        }
        int num2 = AttributeValue2.GetIntValue(this.clipRegion);
        form.GetClipPath().SetActive(true);
        if (num2 == 1)
        {
            form.GetClipPath().SetMode(ClipMode2.Exterior);
            return ;
        }
        form.GetClipPath().SetMode(ClipMode2.Interior);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override string Key()
    {
        return AttributeValue2.ToHexString(104);
    }
    
    public override void WriteTo(Emitter4 emitter)
    {
        AttributeValue2.WriteAttribute(this.clipRegion, emitter);
        AttributeValue2.WriteAttribute(this.boundingBox, emitter);
        emitter.WriteOperator(104);
    }
    
    protected internal override void VisitNode(Attribute3 attribute)
    {
        // The two checks are independent, and a later attribute with the same id replaces the one
        // stored earlier.
        if (attribute.GetAttributeId() == Aspose.Pcl.Creader.Attr.AttrName.ClipRegion)
        {
            this.clipRegion = attribute;
        }
        if (attribute.GetAttributeId() == Aspose.Pcl.Creader.Attr.AttrName.BoundingBox)
        {
            this.boundingBox = attribute;
        }
    }
    
    public Attribute3 GetClipRegion()
    {
        return clipRegion;
    }
    
    public void SetClipRegion(Attribute3 value)
    {
        this.clipRegion = value;
    }
    
    public Attribute3 GetBoundingBox()
    {
        return boundingBox;
    }
    
    public void SetBoundingBox(Attribute3 value)
    {
        this.boundingBox = value;
    }
}
