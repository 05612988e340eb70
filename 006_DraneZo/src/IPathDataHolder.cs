/// <summary>
/// Scriptable SVGAnimatedPathData interface exposing pathSegList and animatedPathSegList, both as
/// read-only ssp values.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[SvgElementAttribute("SVGAnimatedPathData")]
[ElementKindAttribute(ApiLevel.Public)]
internal interface IPathDataHolder
{
    [SvgElementAttribute("pathSegList")]
    ssp PathSegList { get; }

    [SvgElementAttribute("animatedPathSegList")]
    ssp AnimatedPathSegList { get; }
}
