/*
 * Base for drawable items that can report bounds, be cloned and be disposed. Subclasses supply
 * Render, GetBounds and Clone. This class turns GetBounds into transformed bounds: it folds the
 * paint element's transform list into one matrix, maps the four corners and takes an integer box
 * around them. The public GetTransformedBounds starts from identity and keeps each element's own
 * transform; the virtual overload takes a starting transform and a callback that can replace the
 * local transform.
 */
using System.Threading;

internal abstract class RenderableElement : System.IDisposable
{
    #region Private Fields

    private Config _paintElement;

    #endregion

    #region Constructors and Destructors
    public abstract void Render(PageSource stack, System.Threading.CancellationToken cancellationToken);

    public abstract System.Drawing.RectangleF GetBounds();

    public abstract RenderableElement Clone();

    protected RenderableElement(Config paintElement) {
        SetPaintElement(paintElement);
    }

    /// <summary>
    /// The default is null, not an empty list, so callers must check for null.
    /// </summary>
    public virtual System.Collections.Generic.List<GlyphInfo> GetChildren() {
        return null;
    }

    public virtual Config GetPaintElement() {
        return _paintElement;
    }

    private void SetPaintElement(Config value) {
        _paintElement = value;
    }

    internal qhl GetCurrentTransform()
    {
        // Starts at identity, so an element whose paint element is null or not a txj has no
        // transform.
        qhl transform = pkt.dwlm(1f, 0f, 0f, 1f, 0f, 0f);

        txj transformable = GetPaintElement() as txj;
        if (transformable != null) {
            // The entries are combined one by one, in list order, through ecgv.
            foreach (qwo transformationList in transformable.Transform.AnimVal) {
                transform = transform.ecgv(transformationList.Matrix);
            }
        }
        return transform;
    }

    protected static System.Drawing.RectangleF TransformBounds(System.Drawing.RectangleF rectangle, qhl transform) {
        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(
            transform.A, transform.B, transform.C, transform.D, transform.E, transform.F);

        System.Drawing.RectangleF r = rectangle;
        // The identity case returns the rectangle as given, without the rounding below.
        if (matrix.IsIdentity) {
            matrix.Dispose();
            return r;
        }

        System.Drawing.PointF[] pts = {
    new System.Drawing.PointF(r.Left, r.Top), new System.Drawing.PointF(r.Right, r.Top), new System.Drawing.PointF(r.Right, r.Bottom),
    new System.Drawing.PointF(r.Left, r.Bottom)
  };

        matrix.TransformPoints(pts);
        matrix.Dispose();

        // Minimum corners are floored and extents are ceiled, so the box can only grow.
        // Translating (0.5, 0.5, 2, 2) by 0.3 in x gives X = floor(0.8) = 0 and Width = ceil(2.8 -
        // 0) = 3.
        r.X = System.Convert.ToSingle((int)System.Math.Floor(System.Math.Min(System.Math.Min(pts[0].X, pts[1].X), System.Math.Min(pts[2].X, pts[3].X))));
        r.Y = System.Convert.ToSingle((int)System.Math.Floor(System.Math.Min(System.Math.Min(pts[0].Y, pts[1].Y), System.Math.Min(pts[2].Y, pts[3].Y))));

        r.Width = (int)System.Math.Ceiling(System.Math.Max(System.Math.Max(pts[0].X, pts[1].X), System.Math.Max(pts[2].X, pts[3].X)) - r.X);
        r.Height = (int)System.Math.Ceiling(System.Math.Max(System.Math.Max(pts[0].Y, pts[1].Y), System.Math.Max(pts[2].Y, pts[3].Y)) - r.Y);

        return r;
    }

    public System.Drawing.RectangleF GetTransformedBounds(System.Func<System.Drawing.RectangleF, RenderableElement, System.Drawing.RectangleF> f)
    {
        RenderableElement gradient = this;
        qhl identity = pkt.dwlm(1f, 0f, 0f, 1f, 0f, 0f);
        System.Func<System.Drawing.RectangleF, RenderableElement, System.Drawing.RectangleF> rectf = f;
        // This callback returns the element's own transform unchanged.
        System.Func<qhl, RenderableElement, qhl> localTransformCallback = (transform, element) => transform;
        return gradient.GetTransformedBounds(identity, rectf, localTransformCallback);
    }

    public virtual System.Drawing.RectangleF GetTransformedBounds(qhl transform, System.Func<System.Drawing.RectangleF, RenderableElement, System.Drawing.RectangleF> f, System.Func<qhl, RenderableElement, qhl> localTransformCallback) {
        System.Func<System.Drawing.RectangleF, RenderableElement, System.Drawing.RectangleF> function = f;
        System.Drawing.RectangleF frame = this.GetBounds();

        // The element's transform goes through the callback first, and the result is then combined
        // with the incoming transform by ecgv.
        qhl localTransform = transform.ecgv(localTransformCallback(GetCurrentTransform(), this));
        // f receives the transformed box and this element, and whatever it returns is the result.
        System.Drawing.RectangleF result = function(TransformBounds(frame, localTransform), this);
        return result;
    }

    public virtual System.Drawing.RectangleF GetRenderBounds(PageSource stack) {
        return GetBounds();
    }

    public override string ToString()
    {
        string label = StringTable.bjbg(391253513);

        System.Drawing.RectangleF frame = GetBounds();

        string result = label + frame.ToString();
        return result;
    }

    public void Dispose() {
        this.Dispose2(true);

        // Finalization is suppressed even though Dispose2 does nothing here; cleanup is left to
        // overrides.
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Overrides release resources here; disposing is true when the call comes from Dispose.
    /// </summary>
    protected virtual void Dispose2(bool disposing) {
    }
    #endregion
}
