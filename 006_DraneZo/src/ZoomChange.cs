/// <summary>
/// Contains information about an SVG zoom operation.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGZoomEvent")]
[Scope(ElementKind.Event)]
internal sealed class ZoomChange : DomEvent
{
    /// <summary>
    /// Each backing field keeps its default until assigned, and only code in this class can assign
    /// it, since every property setter is private.
    /// </summary>
    private SvgRectangle zoomRectScreen;
    /// <summary>
    /// Unassigned, both scales read 0 and both SvgPoint fields read their type's default.
    /// </summary>
    private float previousScale;
    private SvgPoint previousTranslate;
    private float newScale;
    private SvgPoint newTranslate;

    /// <summary>Zoom rectangle.</summary>
    [Tag("zoomRectScreen")]
    public SvgRectangle ZoomRectScreen
    {
        get { return this.zoomRectScreen; }
        private set { this.zoomRectScreen = value; }
    }

    /// <summary>Scale before the operation.</summary>
    [Tag("previousScale")]
    public float PreviousScale
    {
        get { return this.previousScale; }
        private set { this.previousScale = value; }
    }

    /// <summary>Translation before the operation.</summary>
    [Tag("previousTranslate")]
    public SvgPoint PreviousTranslate
    {
        get { return this.previousTranslate; }
        private set { this.previousTranslate = value; }
    }

    /// <summary>Scale after the operation.</summary>
    [Tag("newScale")]
    public float NewScale
    {
        // newScale and previousScale are independent fields; nothing here keeps them consistent
        // with the translations or the rectangle.
        get { return this.newScale; }
        private set { this.newScale = value; }
    }

    /// <summary>Translation after the operation.</summary>
    [Tag("newTranslate")]
    public SvgPoint NewTranslate
    {
        // Like the others, this value can be read publicly but set only from within ZoomChange.
        get { return this.newTranslate; }
        private set { this.newTranslate = value; }
    }
}
