/*
 * SVGAnimatedPathData binding in which the base and the animated path segment lists share one
 * type.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("SVGAnimatedPathData")]
[Exposure(ExposureLevel.Full)]
internal interface IPathAnimation
{
    [DomName("pathSegList")]
    hix PathSegList { get; }

    [DomName("animatedPathSegList")]
    hix AnimatedPathSegList { get; }
}
