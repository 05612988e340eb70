[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable()]
[DomName("SVGSVGElement")]
[Priority(PriorityLevel.High)]
internal sealed partial class SvgSvgElement : SvgGraphicsElement, ISvgFitElement, 
    ISvgZoomAndPan, IEventFactory
{
    /// <summary>
    /// This element's own animation timeline. GetTimeline uses it only when there is no farthest
    /// viewport element, and pausing, unpausing and setting the time write to it only when
    /// OwnerSVGElement is null.
    /// </summary>
    private readonly ContextHolder5 timeline;
    private ZoomAndPanAttribute zoomAndPan;
    private AnimatedLength2 x;
    private AnimatedLength2 y;
    private AnimatedLength2 width;
    private AnimatedLength2 height;
    private SvgAttribute viewBox;
    private AspectRatioAttribute preserveAspectRatio;
    private Point2 currentTranslate;
    private bool useCurrentView;
    private float pixelUnitToMillimeterX;
    private float pixelUnitToMillimeterY;
    private float screenPixelToMillimeterX;
    private float screenPixelToMillimeterY;
    /// <summary>
    /// The scale starts at 1 and is stored only on an element without an owner svg element.
    /// </summary>
    private float currentScale = 1f;
    internal SvgSvgElement(ElementContext2 elementContext, DocumentContext document) :
        base(elementContext, document)
    {
        // Each element creates its own timeline from the document context and sets the viewport
        // flag on its node.
        timeline = new ContextHolder5(document.Context);
        Node3.ChildIterator.Get(this).SetFlag(
            Node3.NodeFlag.Viewport, true);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    internal override ContextHolder5 GetTimeline()
    {
        // When a farthest viewport element exists, the call is delegated to it, so nested elements
        // share that element's timeline rather than their own.
        var viewport = this.FarthestViewportElement;
        if(viewport != null)
        {
            return viewport.GetTimeline();
        }
        return timeline;
    }
    
    [DomName("x")]
    public LengthValue4 X
    {
        get
        {
            // The animated length is created on first read and then reused, so later reads come
            // from the same attribute object.
            if(x == null)
            {
                x = new AnimatedLength2(
                    this, StringTable5.Lookup(-844726322), ResourceDictionary.Number);
            }
            return x.GetValue();
        }
    }
    
    [DomName("y")]
    public LengthValue4 Y
    {
        get
        {
            if(y == null)
            {
                y = new AnimatedLength2(
                    this, StringTable5.Lookup(-844726311), ResourceDictionary.Number);
            }
            return y.GetValue();
        }
    }
    
    [DomName("width")]
    public LengthValue4 Width
    {
        get
        {
            if(width == null)
            {
                // Width and height pass an extra table string, the same one for both, and a true
                // flag that x and y do not pass.
                width = new AnimatedLength2(
                    this, StringTable5.Lookup(-844738425), 
                    StringTable5.Lookup(-844745428), true, ResourceDictionary.Number);
            }
            return width.GetValue();
        }
    }
    
    [DomName("height")]
    public LengthValue4 Height
    {
        get
        {
            if(height == null)
            {
                height = new AnimatedLength2(
                    this, StringTable5.Lookup(-844736841), 
                    StringTable5.Lookup(-844745428), true, ResourceDictionary.Number);
            }
            return height.GetValue();
        }
    }
    
    [DomName("useCurrentView")]
    internal bool UseCurrentView
    {
        get
        {
            return this.useCurrentView;
        }
        private set
        {
            useCurrentView = value;
        }
    }
    
    [DomName("currentScale")]
    public float CurrentScale
    {
        get
        {
            // A nested element, one with an owner svg element, always reports 1 and ignores
            // writes.
            if(this.OwnerSVGElement != null)
            {
                return 1f;
            }
            return currentScale;
        }
        set
        {
            if(this.OwnerSVGElement == null)
            {
                currentScale = value;
            }
        }
    }
    
    [DomName("currentTranslate")]
    public Point2 CurrentTranslate
    {
        get
        {
            // The translate point is created at the origin on first read, and later reads return
            // the same object.
            if(currentTranslate == null)
            {
                currentTranslate = new Point2(0.0f, 0.0f);
            }
            return currentTranslate;
        }
    }
    
    [DomName("pixelUnitToMillimeterX")]
    internal float PixelUnitToMillimeterX
    {
        get
        {
            return this.pixelUnitToMillimeterX;
        }
        private set
        {
            pixelUnitToMillimeterX = value;
        }
    }
    
    [DomName("pixelUnitToMillimeterY")]
    internal float PixelUnitToMillimeterY
    {
        get
        {
            return this.pixelUnitToMillimeterY;
        }
        private set
        {
            pixelUnitToMillimeterY = value;
        }
    }
    
    [DomName("screenPixelToMillimeterX")]
    internal float ScreenPixelToMillimeterX
    {
        get
        {
            return this.screenPixelToMillimeterX;
        }
        private set
        {
            screenPixelToMillimeterX = value;
        }
    }
    
    [DomName("screenPixelToMillimeterY")]
    internal float ScreenPixelToMillimeterY
    {
        get
        {
            return this.screenPixelToMillimeterY;
        }
        private set
        {
            screenPixelToMillimeterY = value;
        }
    }
    
    [DomName("suspendRedraw")]
    internal ulong SuspendRedraw(ulong maxWaitMilliseconds)
    {
        return 1UL;
    }
    
    [DomName("unsuspendRedraw")]
    internal void UnsuspendRedraw(ulong suspendHandleId)
    {
    }
    
    [DomName("unsuspendRedrawAll")]
    internal void UnsuspendRedrawAll()
    {
    }
    
    [DomName("forceRedraw")]
    internal void ForceRedraw()
    {
    }
    
    [DomName("pauseAnimations")]
    public void PauseAnimations()
    {
        // Pausing writes to this element's own timeline, and only when OwnerSVGElement is null.
        // AnimationsPaused reads whichever timeline GetTimeline picks.
        if(this.OwnerSVGElement == null)
        {
            timeline.SetOwned(true);
        }
    }
    
    [DomName("unpauseAnimations")]
    public void UnpauseAnimations()
    {
        if(this.OwnerSVGElement == null)
        {
            timeline.SetOwned(false);
        }
    }
    
    [DomName("animationsPaused")]
    public bool AnimationsPaused()
    {
        return this.GetTimeline().IsOwned();
    }
    
    [DomName("getCurrentTime")]
    public float GetCurrentTime()
    {
        // The time is read from the timeline GetTimeline picks, but SetCurrentTime writes only to
        // this element's own timeline, and only when OwnerSVGElement is null.
        return this.GetTimeline().GetOffset();
    }
    
    [DomName("setCurrentTime")]
    public void SetCurrentTime(float seconds)
    {
        if(this.OwnerSVGElement == null)
        {
            timeline.SetOffset(seconds);
        }
    }
    
    [DomName("getIntersectionList")]
    internal NodeListBase GetIntersectionList(AnimatedRect rect, 
        SvgElement referenceElement)
    {
        return null;
    }
    
    [DomName("getEnclosureList")]
    internal NodeListBase GetEnclosureList(AnimatedRect rect, 
        SvgElement referenceElement)
    {
        return null;
    }
    
    [DomName("checkIntersection")]
    internal bool CheckIntersection(SvgElement element, 
        AnimatedRect rect)
    {
        return false;
    }
    
    [DomName("checkEnclosure")]
    internal bool CheckEnclosure(SvgElement element, 
        AnimatedRect rect)
    {
        return false;
    }
    
    [DomName("deselectAll")]
    internal void DeselectAll()
    {
    }
    
    [DomName("createSVGNumber")]
    public SourceDescriptor CreateSVGNumber()
    {
        // Each factory call returns a new object. Lengths and angles are bound to the owner
        // document's context.
        return new SourceDescriptor();
    }
    
    [DomName("createSVGLength")]
    public AnimatedLength CreateSVGLength()
    {
        return new AnimatedLength(this.OwnerDocument.Context);
    }
    
    [DomName("createSVGAngle")]
    public SvgAngle CreateSVGAngle()
    {
        return new SvgAngle(this.OwnerDocument.Context);
    }
    
    [DomName("createSVGPoint")]
    public Point2 CreateSVGPoint()
    {
        return new Point2();
    }
    
    [DomName("createSVGMatrix")]
    public AffineMatrix2 CreateSVGMatrix()
    {
        return new AffineMatrix2();
    }
    
    [DomName("createSVGRect")]
    public AnimatedRect CreateSVGRect()
    {
        return new AnimatedRect();
    }
    
    [DomName("createSVGTransform")]
    public TransformItem CreateSVGTransform()
    {
        // The transform is built from a freshly made default matrix.
        return this.CreateSVGTransformFromMatrix(CreateSVGMatrix());
    }
    
    [DomName("getElementById")]
    public Element6 GetElementById(string elementId)
    {
        Element6 node;
        // The id string is turned into a key through the attribute accessor's key set. The walker
        // then searches the subtree rooted at this element, and the first node it yields is
        // returned when it is an Element6, otherwise null. The using block disposes the walker.
        var key = AttributeAccessor.Get(this).GetKeys().GetKey(elementId);
        using(var nodeIterator = this.OwnerDocument.CreateTreeWalker(this, 1L,
            new IdFilter(key)))
        {
            node = nodeIterator.NextNode() as Element6;
        }
        return node;
    }
    
    public ViewBoxAttribute ViewBox
    {
        get
        {
            if(viewBox == null)
            {
                // The view box attribute is created on first read under a name from the table.
                viewBox = new SvgAttribute(this, StringTable5.Lookup(-844923615));
            }
            return viewBox.GetValue();
        }
    }
    
    public AspectRatio PreserveAspectRatio
    {
        get
        {
            if(preserveAspectRatio == null)
            {
                preserveAspectRatio = new AspectRatioAttribute(this);
            }
            return preserveAspectRatio.GetValue();
        }
    }
    
    public ushort ZoomAndPan
    {
        get
        {
            // Both the getter and the setter create the attribute lazily, so a set that comes
            // before any get still works.
            if(zoomAndPan == null)
            {
                zoomAndPan = new ZoomAndPanAttribute(this);
            }
            return zoomAndPan.GetValue();
        }
        set
        {
            if(zoomAndPan == null)
            {
                zoomAndPan = new ZoomAndPanAttribute(this);
            }
            zoomAndPan.SetValue(value);
        }
    }
    
    public DomEvent CreateEvent(string eventType)
    {
        // Event creation is delegated to the owner document.
        return this.OwnerDocument.CreateEvent(eventType);
    }
}
