/// <summary>
/// Exposes, under the SVGAnimatedPathData DOM name, a read-only base path segment list and a
/// read-only animated one.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("SVGAnimatedPathData")]
[ComVisible(CompatibilityLevel.Full)]
internal interface IAnimatedPathData {
    [DomName("pathSegList")]
    PathSegmentList PathSegList {
        get;
    }
    [DomName("animatedPathSegList")]
    PathSegmentList AnimatedPathSegList {
        get;
    }
}
