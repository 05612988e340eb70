using System.Runtime.InteropServices;

using DraneZo;

/// <summary>
/// Script-visible as SVGAnimatedPathData, with read-only base and animated segment lists.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComVisible, BindingName("SVGAnimatedPathData"), ElementType(ElementKind.Dom)]
internal interface IAnimatedPathData {
    [BindingName("pathSegList")] SvgPathSegList PathSegList2 {
        get;
    }

    [BindingName("animatedPathSegList")] SvgPathSegList AnimatedPathSegList2 {
        get;
    }
}
