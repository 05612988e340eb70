/*
 * COM-visible contract that exposes a base path segment list and an animated one, both read-only
 * and each published under its own element name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[ElementName("SVGAnimatedPathData")]
[ExtensionKind(ElementKind.Interface)]
internal interface IAnimatedPathData
{
    [ElementName("pathSegList")]
    swr PathSegList { get; }

    [ElementName("animatedPathSegList")]
    swr AnimatedPathSegList { get; }
}
