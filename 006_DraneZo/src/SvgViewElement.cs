/// <summary>
/// Exposes an SVG view element's viewBox, preserveAspectRatio, zoomAndPan and viewTarget as
/// properties. Each is backed by a helper bound to this element and created on first use. For
/// ZoomAndPan that first use may be either a get or a set. Each getter returns its helper's current
/// typed value. Only ZoomAndPan can be assigned, and it passes the new value on to its helper.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGViewElement")]
[Scope(ElementKind.Svg)]
internal sealed class SvgViewElement : SvgElement, ISvgStylable, IZoomable
{
    private NameCodeTable2 zoomAndPan;
    private StringListHandler viewTarget;
    private AspectRatioParser preserveAspectRatio;
    private RectAnimator viewBox;

    public MappingState ViewBox
    {
        get
        {
            if (viewBox == null) { viewBox = new RectAnimator(this, StringDecoder2.GetString(1580391376)); }
            return viewBox.GetTypedValue();
        }
    }

    public AnimatedPreserveAspectRatio PreserveAspectRatio
    {
        get
        {
            if (preserveAspectRatio == null) { preserveAspectRatio = new AspectRatioParser(this); }
            return preserveAspectRatio.GetTypedValue();
        }
    }

    public ushort ZoomAndPan
    {
        get
        {
            if (zoomAndPan == null) { zoomAndPan = new NameCodeTable2(this); }
            return zoomAndPan.GetTypedValue();
        }
        set
        {
            if (zoomAndPan == null) { zoomAndPan = new NameCodeTable2(this); }
            zoomAndPan.SetTypedValue22222222222222222222222222222222222222(value);
        }
    }

    [Tag("viewTarget")]
    public SvgStringList ViewTarget
    {
        get
        {
            if (viewTarget == null) { viewTarget = new StringListHandler(this, StringDecoder2.GetString(1580348422)); }
            return viewTarget.GetTypedValue();
        }
    }
}
