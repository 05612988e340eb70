/// <summary>
/// Script-visible path data under the name SVGAnimatedPathData, offering a base and an animated
/// segment list, both read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[JsName("SVGAnimatedPathData")]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IAnimatedPathData
{

    [JsName("pathSegList")]
    PathSegmentList PathSegList { get; }

    [JsName("animatedPathSegList")]
    PathSegmentList AnimatedPathSegList { get; }
}
