using System;
using System.Collections.Generic;

/// <summary>
/// Represents class representing elements which are capable of specifying a
/// convex or concave path to which the stroke is applied.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[DomNameAttribute("SVGGeometryElement")]
[PriorityAttribute((PriorityLevel)3)]
internal class ElementKind41 : SvgGraphicsElement
{
    private System.IDisposable subscription;

    private LengthAttribute pathLengthAttribute;

    private mfk pathWalker;

    /// <summary>
    /// Created on first use and kept for the element's lifetime.
    /// </summary>
    private LengthAttribute GetPathLengthAttribute()
    {
        if (this.pathLengthAttribute == null)
        {
            this.pathLengthAttribute = new LengthAttribute(this,
                StringTable5.Lookup(-844926635));
        }

        return this.pathLengthAttribute;
    }

    /// <summary>
    /// The subscription is made only on the first call. Later calls find pathWalker set, because
    /// OnPathChanged replaces it but never clears it.
    /// </summary>
    private mfk GetPathWalker()
    {
        if (this.pathWalker == null)
        {
            this.pathWalker = new mfk(this);

            ParameterDictionary parameters = new ParameterDictionary();
            parameters.SetSecondFlag(true);
            this.subscription = ScopeFactory.BeginScope(
                this,
                new BatchCompleted(this.OnPathChanged),
                parameters);
        }

        return this.pathWalker;
    }

    /// <summary>
    /// Gets value indicating the total length of the path, in user units.
    /// </summary>
    [DomNameAttribute("pathLength")]
    public rth PathLength
    {
        get
        {
            return this.GetPathLengthAttribute().__n239081240f4a52041fe794af();
        }
    }

    /// <summary>
    /// Builds the list of path segments of this element.
    /// </summary>
    public StateValue CreateSegmentList()
    {
        return new StateValue(ShapeFactory2.BuildShapes(this));
    }

    /// <summary>
    /// Returns the total length of the path.
    /// </summary>
    [DomNameAttribute("getTotalLength")]
    public float GetTotalLength()
    {
        // Builds the shapes anew on each call and does not use the cached walker, so it never
        // depends on OnPathChanged having run.
        return new PathLengthMeasurer().MeasureLength(new StateValue(ShapeFactory2.BuildShapes(this)));
    }

    /// <summary>
    /// Returns the point at the given distance along the path.
    /// </summary>
    [DomNameAttribute("getPointAtLength")]
    public Point2 GetPointAtLength(float distance)
    {
        return this.GetPathWalker().cxwp(distance);
    }

    /// <summary>
    /// Always reports that the point is not inside the fill.
    /// </summary>
    [DomNameAttribute("isPointInFill")]
    internal bool IsPointInFill(Point2 point)
    {
        return false;
    }

    /// <summary>
    /// Always reports that the point is not on the stroke.
    /// </summary>
    [DomNameAttribute("isPointInStroke")]
    internal bool IsPointInStroke(Point2 point)
    {
        return false;
    }

    /// <summary>
    /// Returns the point at the given normalized length together with the path's second point value.
    /// </summary>
    internal System.Tuple<Point2, Point2> ComputePointPair(double aNormalizedLength, bool aBeforeEnd)
    {
        return System.Tuple.Create(
            this.GetPathWalker().cxwp(aNormalizedLength, true, aBeforeEnd),
            this.GetPathWalker().cxwn());
    }

    private void OnPathChanged(System.Collections.Generic.IList<ezv> value, Subscriber changes)
    {
        // A new walker replaces the old one so later point lookups use the changed path. The
        // subscription is kept.
        this.pathWalker = new mfk(this);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Nulling the field makes a second Dispose skip it.
            if (this.subscription != null)
            {
                this.subscription.Dispose();
                this.subscription = null;
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// A static entry point that forwards its arguments unchanged to the internal ComputePointPair.
    /// </summary>
    internal static class PathPointHelper
    {
        public static System.Tuple<Point2, Point2> ComputePointPairFor(
            ElementKind41 element,
            double aNormalizedLength,
            bool aBeforeEnd) =>
            element.ComputePointPair(
                aNormalizedLength,
                aBeforeEnd);
    }
}
