/*
 * Backs the scriptable SVGSVGElement. It lazily builds animated wrappers for its geometry and
 * viewport attributes and exposes zoom and pan state. It also offers factory methods for SVG value
 * objects, an id lookup scoped to its subtree, and event creation through the owner document.
 * Animation timing runs through a ResourceHandle made for each element, but only the outermost
 * element (no OwnerSVGElement) writes to its own handle. Nested elements read the outermost
 * viewport's container through GetTimeContainer, and CurrentScale follows the same outermost-only
 * rule.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGSVGElement")]
[Scope(ElementKind.Scripted)]
internal sealed partial class Document7 : SvgGraphicsElement, ISvgStylable, IZoomable, IEventFactory
{
    /// <summary>
    /// Every instance creates this handle, but only an element with no OwnerSVGElement changes it;
    /// reads from nested elements go through GetTimeContainer instead.
    /// </summary>
    private readonly ResourceHandle timeContainer;
    private NameCodeTable2 zoomAndPan;
    private AnimatedLength x;
    private AnimatedLength y;
    private AnimatedLength width;
    private AnimatedLength height;
    private RectAnimator viewBox;
    private AspectRatioParser preserveAspectRatio;
    private SvgPoint currentTranslate;
    private bool useCurrentView;
    private float pixelUnitToMillimeterX;
    private float pixelUnitToMillimeterY;
    private float screenPixelToMillimeterX;
    private float screenPixelToMillimeterY;
    /// <summary>
    /// Starts at 1, so an outermost element reports no scaling until a script assigns a value.
    /// </summary>
    private float currentScale = 1f;

    internal Document7(QualifiedName name, DomDocument document)
        : base(name, document)
    {
        // The document's Context must be a DocumentSession2, or the cast throws
        // InvalidCastException.
        timeContainer = new ResourceHandle((DocumentSession2)document.Context);
        Node4.NodeAccess.GetUserData(this).SetFlag(Node4.NodeMutationEvents.ValidityChanged, true);
    }

    [SpecialName]
    internal override ResourceHandle GetTimeContainer()
    {
        // A nested element has a farthest viewport, so that viewport's root container is returned;
        // the outermost element falls back to its own handle.
        SvgElement viewport = FarthestViewportElement;
        if (viewport != null)
        {
            return viewport.GetRootViewport();
        }
        return timeContainer;
    }

    [Tag("x")]
    public LengthBinder X
    {
        get
        {
            // Each attribute wrapper is built on first access and reused afterwards, so later
            // reads go through the same wrapper.
            if (x == null)
            {
                x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), AttributeKind.Length);
            }
            return x.GetValue();
        }
    }

    [Tag("y")]
    public LengthBinder Y
    {
        get
        {
            if (y == null)
            {
                y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), AttributeKind.Length);
            }
            return y.GetValue();
        }
    }

    [Tag("width")]
    public LengthBinder Width
    {
        get
        {
            if (width == null)
            {
                // Unlike x and y, width and height also pass a second decoded string and true to
                // their wrappers.
                width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873), true, AttributeKind.Length);
            }
            return width.GetValue();
        }
    }

    [Tag("height")]
    public LengthBinder Height
    {
        get
        {
            if (height == null)
            {
                height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873), true, AttributeKind.Length);
            }
            return height.GetValue();
        }
    }

    [Tag("useCurrentView")]
    internal bool UseCurrentView
    {
        get
        {
            return useCurrentView;
        }
        private set
        {
            useCurrentView = value;
        }
    }

    [Tag("currentScale")]
    public float CurrentScale
    {
        get
        {
            // Nested elements always report 1 and ignore assignments; only the outermost element
            // keeps its own scale.
            if (OwnerSVGElement != null)
            {
                return 1f;
            }
            return currentScale;
        }
        set
        {
            if (OwnerSVGElement != null) return;
            currentScale = value;
        }
    }

    [Tag("currentTranslate")]
    public SvgPoint CurrentTranslate
    {
        get
        {
            if (currentTranslate == null)
            {
                // Created at (0, 0) on the first read; later reads return the same instance.
                currentTranslate = new SvgPoint(0f, 0f);
            }
            return currentTranslate;
        }
    }

    [Tag("pixelUnitToMillimeterX")]
    internal float PixelUnitToMillimeterX
    {
        get
        {
            return pixelUnitToMillimeterX;
        }
        private set
        {
            pixelUnitToMillimeterX = value;
        }
    }

    [Tag("pixelUnitToMillimeterY")]
    internal float PixelUnitToMillimeterY
    {
        get
        {
            return pixelUnitToMillimeterY;
        }
        private set
        {
            pixelUnitToMillimeterY = value;
        }
    }

    [Tag("screenPixelToMillimeterX")]
    internal float ScreenPixelToMillimeterX
    {
        get
        {
            return screenPixelToMillimeterX;
        }
        private set
        {
            screenPixelToMillimeterX = value;
        }
    }

    [Tag("screenPixelToMillimeterY")]
    internal float ScreenPixelToMillimeterY
    {
        get
        {
            return screenPixelToMillimeterY;
        }
        private set
        {
            screenPixelToMillimeterY = value;
        }
    }

    [Tag("suspendRedraw")]
    internal ulong SuspendRedraw(ulong maxWaitMilliseconds)
    {
        return 1UL;
    }

    [Tag("unsuspendRedraw")]
    internal void UnsuspendRedraw(ulong suspendHandleId)
    {
    }

    [Tag("unsuspendRedrawAll")]
    internal void UnsuspendRedrawAll()
    {
    }

    [Tag("forceRedraw")]
    internal void ForceRedraw()
    {
    }

    [Tag("pauseAnimations")]
    public void PauseAnimations()
    {
        // On a nested element, pause, unpause and setCurrentTime do nothing, while the readers
        // below still report the outermost container's state.
        if (OwnerSVGElement == null)
        {
            // Pausing sets the container's active flag to true, and AnimationsPaused reads that
            // same flag back.
            timeContainer.SetActive(true);
        }
    }

    [Tag("unpauseAnimations")]
    public void UnpauseAnimations()
    {
        if (OwnerSVGElement == null)
        {
            timeContainer.SetActive(false);
        }
    }

    [Tag("animationsPaused")]
    public bool AnimationsPaused()
    {
        // Reads through GetTimeContainer, so a nested element reports the outermost element's
        // paused state.
        return GetTimeContainer().GetActive();
    }

    [Tag("getCurrentTime")]
    public float GetCurrentTime()
    {
        // The current time is the container's delay, the same value that SetCurrentTime writes.
        return GetTimeContainer().GetDelay();
    }

    [Tag("setCurrentTime")]
    public void SetCurrentTime(float seconds)
    {
        if (OwnerSVGElement == null)
        {
            timeContainer.SetDelay(seconds);
        }
    }

    [Tag("getIntersectionList")]
    internal NodeList4 GetIntersectionList(SvgRectangle rect, SvgElement referenceElement)
    {
        return null;
    }

    [Tag("getEnclosureList")]
    internal NodeList4 GetEnclosureList(SvgRectangle rect, SvgElement referenceElement)
    {
        return null;
    }

    [Tag("checkIntersection")]
    internal bool CheckIntersection(SvgElement element, SvgRectangle rect)
    {
        return false;
    }

    [Tag("checkEnclosure")]
    internal bool CheckEnclosure(SvgElement element, SvgRectangle rect)
    {
        return false;
    }

    [Tag("deselectAll")]
    internal void DeselectAll()
    {
    }

    [Tag("createSVGNumber")]
    public SvgNumber CreateSVGNumber()
    {
        return new SvgNumber();
    }

    [Tag("createSVGLength")]
    public LengthValue CreateSVGLength()
    {
        // New lengths and angles are tied to the owner document's session, so its Context must be
        // a DocumentSession2.
        return new LengthValue((DocumentSession2)OwnerDocument.Context);
    }

    [Tag("createSVGAngle")]
    public SvgAngle CreateSVGAngle()
    {
        return new SvgAngle((DocumentSession2)OwnerDocument.Context);
    }

    [Tag("createSVGPoint")]
    public SvgPoint CreateSVGPoint()
    {
        return new SvgPoint();
    }

    [Tag("createSVGMatrix")]
    public SvgMatrix CreateSVGMatrix()
    {
        return new SvgMatrix();
    }

    [Tag("createSVGRect")]
    public SvgRectangle CreateSVGRect()
    {
        return new SvgRectangle();
    }

    [Tag("createSVGTransform")]
    public SvgTransform CreateSVGTransform()
    {
        // Wraps a fresh identity-free default matrix from CreateSVGMatrix by way of
        // CreateSVGTransformFromMatrix.
        return CreateSVGTransformFromMatrix(CreateSVGMatrix());
    }

    [Tag("getElementById")]
    public Element6 GetElementById(string elementId)
    {
        Element6 result;
        // The id is converted through the document's configuration first, so the filter matches
        // against the converted form.
        NullableText id = Accessors.GetDocument(this).GetConfiguration().ToNullableText(elementId);
        // The walk is rooted at this element and takes the first node it yields; null comes back
        // when nothing matches or the node is not an Element6, and the using block disposes the
        // walker even if NextNode throws.
        using (ITreeWalker walker = OwnerDocument.CreateTreeWalker(this, 1L, new ElementSelectorFilter(id)))
        {
            result = walker.NextNode() as Element6;
        }
        return result;
    }

    public MappingState ViewBox
    {
        get
        {
            if (viewBox == null)
            {
                // viewBox and preserveAspectRatio are created on demand in the same way as the
                // length wrappers.
                viewBox = new RectAnimator(this, StringDecoder2.GetString(1580391376));
            }
            return viewBox.GetValue();
        }
    }

    public AnimatedPreserveAspectRatio PreserveAspectRatio
    {
        get
        {
            if (preserveAspectRatio == null)
            {
                preserveAspectRatio = new AspectRatioParser(this);
            }
            return preserveAspectRatio.GetValue();
        }
    }

    public ushort ZoomAndPan
    {
        get
        {
            if (zoomAndPan == null)
            {
                zoomAndPan = new NameCodeTable2(this);
            }
            return zoomAndPan.GetValue();
        }
        set
        {
            if (zoomAndPan == null)
            {
                // The setter also creates the table on demand, so assigning before any read still
                // works.
                zoomAndPan = new NameCodeTable2(this);
            }
            zoomAndPan.SetValue(value);
        }
    }

    public DomEvent CreateEvent(string eventType)
    {
        // Events come from the owner document rather than being built by this element.
        return OwnerDocument.CreateEvent(eventType);
    }
}
