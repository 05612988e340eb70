/*
 * A script-visible SVG geometry element that provides path length and point lookups.
 * GetTotalLength rebuilds the geometry and measures it on every call. Point lookups instead use a
 * cached PathMeasurer. The first use of that measurer also opens a mutation subscription whose
 * handler replaces the measurer, so lookups follow later changes to the element. The pathLength
 * value is created lazily on first access. Dispose2 releases the subscription.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[Tag("SVGGeometryElement")]
[Scriptable]
[Scope((ElementKind)3)]
[ComVisible(true)]
internal class SvgPathElement2 : SvgGraphicsElement {
    /// <summary>
    /// Lets code outside the element reach the internal GetEndpoints through a static helper.
    /// </summary>
    internal static class PathExtensions {
        public static Tuple<SvgPoint, SvgPoint> GetEndpointPair(SvgPathElement2 element, double distance, bool flag) {
            return element.GetEndpoints(distance, flag);
        }
    }

    private IDisposable subscription;

    private FloatTransition pathLengthValue;

    private PathMeasurer measurer;

    private FloatTransition GetPathLengthValue() {
        if (pathLengthValue == null) {
            pathLengthValue = new FloatTransition(this, StringDecoder2.GetString(1580392196));
        }
        return pathLengthValue;
    }

    /// <summary>
    /// The subscription is opened only on the first call because the measurer is non-null
    /// afterward; each later mutation just swaps in a new measurer.
    /// </summary>
    private PathMeasurer GetMeasurer() {
        if (measurer == null) {
            measurer = new PathMeasurer(this);
            ElementsHandler handler = new ElementsHandler((IList<MutationRecord> records, MutationObserver observer) => {
                measurer = new PathMeasurer(this);
            });
            MetadataDictionary options = new MetadataDictionary();
            options.SetFlagTwo(true);
            subscription = SubscriptionScope.BeginScope(this, handler, options);
        }
        return measurer;
    }

    [Tag("pathLength")]
    public AnimatedNumber PathLength {
        get {
            AnimatedNumber result = GetPathLengthValue().GetTypedValue();
            return result;
        }
    }

    public SvgPathSegList GetSegments() {
        return new SvgPathSegList(GeometryFactory3.CreateGeometry(this));
    }

    [Tag("getTotalLength")]
    public float GetTotalLength() {
        PathLengthCalculator calculator = new PathLengthCalculator();
        // Unlike point lookups, this creates a new geometry and calculator on each call, so it
        // always reflects the current path.
        return calculator.ComputeLength(new SvgPathSegList(GeometryFactory3.CreateGeometry(this)));
    }

    [Tag("getPointAtLength")]
    public SvgPoint GetPointAtLength(float length) {
        return GetMeasurer().GetPointAtLength(length);
    }

    [Tag("isPointInFill")]
    internal bool IsPointInFill(SvgPoint point) {
        return false;
    }

    [Tag("isPointInStroke")]
    internal bool IsPointInStroke(SvgPoint point) {
        return false;
    }

    internal Tuple<SvgPoint, SvgPoint> GetEndpoints(double distance, bool flag) {
        // Tuple.Create arguments are evaluated left to right, so GetTangent runs after the point
        // lookup on the cached measurer.
        return Tuple.Create(GetMeasurer().GetPointAtLength(distance, true, flag), GetMeasurer().GetTangent());
    }

    protected override void Dispose2(bool disposing) {
        // The subscription is nulled after disposal, so a second Dispose2 call does not dispose it
        // again; base cleanup always runs.
        if (disposing && subscription != null) {
            subscription.Dispose();
            subscription = null;
        }
        base.Dispose2(disposing);
    }
}
