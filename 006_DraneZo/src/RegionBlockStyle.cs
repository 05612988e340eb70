/// <summary>
/// Holds the resolved style settings of one region block. LoadFrom copies the document, anchor,
/// scope, geometry, source, metrics and cache from the style context, and reads each property, by
/// constant or numeric id, into a field. The getters then return those stored values.
/// HandleAttribute records whether one required attribute value was seen, Finish reports an error
/// if it was not and then adds the block to the registry, and Unregister removes it again.
/// ResolveRoot returns this block when its parent is a PageRoot and otherwise defers to the parent.
/// </summary>
internal class RegionBlockStyle : LayoutBase2, IDimensionPair, IStyleable
{
    protected DocumentNode owner;
    private AnchorRef anchor;
    private ScopeRef scope;
    protected GeometryInfo geometry;
    private FlowAssignmentInfo flowAssignment;
    private int bodyExtent;
    private int height;
    private int displayAlign;
    private FlowAssignmentInfo inlineProgression;
    private KeepSetting keepTogether;
    private KeepSetting keepWithNext;
    private KeepSetting keepWithPrevious;
    private int overflow;
    private IDimensionProvider referenceOrientation;
    private int span;
    private int columnBalancingDisabled;
    private WritingBidiInfo writingBidi;
    private IDimensionProvider layout;
    private int indent;
    private SourceRef source;
    private bool blockStartSet;
    private bool blockEndSet;
    private IDimensionProvider margin;
    private int width;
    private int boxSizing;
    private int priority;
    private int depth;
    private MetricsInfo metrics;
    private CacheInfo cache;
    private bool hasRequiredChild;
    public int GetPriority()
    {
        return priority;
    }
    public void SetPriority(int value)
    {
        priority=value;
    }
    public MetricsInfo GetMetrics()
    {
        return metrics;
    }
    public CacheInfo GetCache()
    {
        return cache;
    }
    public override void LoadFrom(IStyleContext context)
    {
        // The base class loads its part from the same context before this class reads its own
        // properties.
        base.LoadFrom(context);
        owner=context.GetDocument();
        anchor=context.GetAnchor();
        scope=context.GetScope();
        geometry=context.GetGeometry();
        flowAssignment=context.GetProperty(FoConstants.FO_FLOW_ASSIGNMENT).GetFlowAssignment();
        bodyExtent=context.GetProperty(FoConstants.FO_REGION_BODY).GetEnum();
        height=context.GetProperty(FoConstants.FO_REGION_END).GetEnum();
        source=context.GetSource();
        displayAlign=context.GetProperty(FoConstants.PR_DISPLAY_ALIGN).GetEnum();
        inlineProgression=context.GetProperty(FoConstants.PR_INLINE_PROGRESSION_DIMENSION).GetFlowAssignment();
        keepTogether=context.GetProperty(FoConstants.PR_KEEP_TOGETHER).GetKeep();
        keepWithNext=context.GetProperty(FoConstants.PR_KEEP_WITH_NEXT).GetKeep();
        keepWithPrevious=context.GetProperty(FoConstants.PR_KEEP_WITH_PREVIOUS).GetKeep();
        overflow=context.GetProperty(FoConstants.PR_OVERFLOW).GetEnum();
        referenceOrientation=context.GetProperty(FoConstants.PR_REFERENCE_ORIENTATION).GetDimension();
        span=context.GetProperty(FoConstants.PR_SPAN).GetEnum();
        // Writing mode and bidi mode are combined into one WritingBidiInfo, and every direction
        // getter below reads from it.
        writingBidi=new WritingBidiInfo(WritingMode.FromEnum(context.GetProperty(FoConstants.PR_WRITING_MODE).GetEnum()),BidiMode.FromEnum(context.GetProperty(FoConstants.PR_UNICODE_BIDI).GetEnum()));
        columnBalancingDisabled=context.GetProperty(FoConstants.PR_X_DISABLE_COLUMN_BALANCING).GetEnum();
        // These properties are looked up by numeric id; each id stays paired with the field it
        // fills, so changing an id changes which property lands in that field.
        layout=context.GetProperty(269).GetDimension();
        indent=context.GetProperty(257).GetEnum();
        // Both block flags are true only when the property's enum value equals 149; any other
        // value gives false.
        blockStartSet=context.GetProperty(298).GetEnum()==149;
        // Priority and depth are read here, but SetPriority and SetDepth can overwrite them later.
        priority=context.GetProperty(95).GetEnum();
        depth=context.GetProperty(70).GetEnum();
        blockEndSet=context.GetProperty(302).GetEnum()==149;
        margin=context.GetProperty(103).GetDimension();
        width=context.GetProperty(245).GetEnum();
        boxSizing=context.GetProperty(FoConstants.PR_BOX_SIZING).GetEnum();
        metrics=context.GetMetrics();
        cache=context.GetCache();
    }
    public override ResolvedRoot ResolveRoot()
    {
        if(parent is PageRoot)
        {
            return this;
        }
        return parent.ResolveRoot();
    }
    internal override void Unregister()
    {
        base.Unregister();
        // Removes from the same registry that Finish added the block to, after the base class has
        // unregistered.
        this.GetRegistry().Remove(this);
    }
    public int GetBoxSizing()
    {
        return boxSizing;
    }
    internal override void HandleAttribute(IErrorContext context,string name,string value)
    {
        // Only this one name and value pair is handled; every other attribute passes through with
        // no effect and no error.
        if(StringTable.Get(-1036671203).Equals(name)&&StringTable.Get(-1036671129).Equals(value))
        {
            // For owners of kind 1, 51 or 215 a footer is written instead, and this branch leaves
            // hasRequiredChild false.
            if(owner.Kind==1||owner.Kind==51||owner.Kind==215)
            {
                // The footer writer gets the stored errorContext field, not the context argument
                // passed in.
                this.GetWriter().WriteFooter(this,this.errorContext);
            }
            else
            {
                // The value is checked against the same attribute name: an invalid value is
                // reported through the caller's context, and a valid one records that the
                // requirement is met.
                if(!this.IsValidValue(StringTable.Get(-1036671203),value))
                {
                    this.ReportInvalidAttribute(context,StringTable.Get(-1036671203),value);
                }
                else
                {
                    this.hasRequiredChild=true;
                }
            }
        }
    }
    internal override void Finish()
    {
        // Reporting the error does not stop registration; the block is added to the registry
        // either way.
        if(!this.hasRequiredChild)
        {
            this.ReportError(StringTable.Get(-1037766137));
        }
        this.GetRegistry().Add(this);
    }
    public override bool IsContainer()
    {
        return true;
    }
    public DocumentNode GetOwner()
    {
        return owner;
    }
    public GeometryInfo GetGeometry()
    {
        return geometry;
    }
    public AnchorRef GetAnchor()
    {
        return anchor;
    }
    public ScopeRef GetScope()
    {
        return scope;
    }
    public int GetWidth()
    {
        return width;
    }
    public IDimensionProvider GetMargin()
    {
        return margin;
    }
    public FlowAssignmentInfo GetFlowAssignment()
    {
        return flowAssignment;
    }
    public int GetDisplayAlign()
    {
        return displayAlign;
    }
    public int GetBodyExtent()
    {
        return bodyExtent;
    }
    public int GetHeight()
    {
        return height;
    }
    public KeepSetting GetKeepWithNext()
    {
        return keepWithNext;
    }
    public KeepSetting GetKeepWithPrevious()
    {
        return keepWithPrevious;
    }
    public KeepSetting GetKeepTogether()
    {
        return keepTogether;
    }
    public FlowAssignmentInfo GetInlineProgression()
    {
        return inlineProgression;
    }
    public int GetOverflow()
    {
        return overflow;
    }
    public int GetReferenceOrientation()
    {
        // Unlike most getters, this one calls into the stored provider, so it throws
        // NullReferenceException if LoadFrom never ran or the property returned null.
        return referenceOrientation.GetValue();
    }
    public int GetSpan()
    {
        return span;
    }
    public int GetColumnBalancingDisabled()
    {
        return columnBalancingDisabled;
    }
    public Direction GetInlineDirection()
    {
        return writingBidi.GetInlineDirection();
    }
    public Direction GetBlockDirection()
    {
        return writingBidi.GetBlockDirection();
    }
    public BidiMode GetBidiMode()
    {
        return writingBidi.GetBidiMode();
    }
    public Direction GetColumnDirection()
    {
        return writingBidi.GetColumnDirection();
    }
    public Direction GetRowDirection()
    {
        return writingBidi.GetRowDirection();
    }
    public Direction GetShiftDirection()
    {
        return writingBidi.GetShiftDirection();
    }
    public WritingMode GetWritingMode()
    {
        return writingBidi.GetWritingMode();
    }
    public override string GetElementName()
    {
        return StringTable.Get(-1036678119);
    }
    public override int GetNodeKind()
    {
        return 4;
    }
    public IDimensionProvider GetLayout()
    {
        return layout;
    }
    public int GetIndent()
    {
        return indent;
    }
    public int GetDepth()
    {
        return depth;
    }
    public void SetDepth(int value)
    {
        depth=value;
    }
    public bool IsBlockStartSet()
    {
        return blockStartSet;
    }
    public bool IsBlockEndSet()
    {
        return blockEndSet;
    }
    public ISource ResolveSource()
    {
        // A missing source and an empty source both give null, so callers handle them as one case.
        if(source==null)
        {
            return null;
        }
        if(source.IsEmpty())
        {
            return null;
        }
        return source.GetSource();
    }
}
