using System.Reflection.Emit;
using DraneZo;
using DraneZo.Facades;

/// <title>SVGFilterPrimitiveStandardAttributes interface</title>
/// <link rel="stylesheet" type="text/css" href="global.css">
/// <description>
/// Represents  SVGFilterPrimitiveStandardAttributes interface.<br/>
/// <a href="https://w3c.github.io/svgwg/svg2-draft/filters.html#InterfaceSVGFilterPrimitiveStandardAttributes">W3C Recommendation description</a>
/// </description>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("SVGFilterPrimitiveStandardAttributes")]
[ComType(ExposureLevel.ezei | ExposureLevel.ezej)]
internal interface  ISvgFilterPrimitiveStandardAttributes{


    /// <title>x</title>
    /// <link rel="stylesheet" type="text/css" href="global.css">
    /// <description>
    /// x attribute as <a href="#InterfaceSVGAnimatedLength">SVGAnimatedLength</a>.<br/>
    /// </description>
    [DomName("x")]
    baa X { get; }

    /// <title>y</title>
    /// <link rel="stylesheet" type="text/css" href="global.css">
    /// <description>
    /// y attribute as <a href="#InterfaceSVGAnimatedLength">SVGAnimatedLength</a>.<br/>
    /// </description>
    [DomName("y")]
    baa Y { get; }

    /// <title>width</title>
    /// <link rel="stylesheet" type="text/css" href="global.css">
    /// <description>
    /// width attribute as <a href="#InterfaceSVGAnimatedLength">SVGAnimatedLength</a>.<br/>
    /// </description>
    [DomName("width")]
    baa Width { get; }

    /// <title>height</title>
    /// <link rel="stylesheet" type="text/css" href="global.css">
    /// <description>
    /// height attribute as <a href="#InterfaceSVGAnimatedLength">SVGAnimatedLength</a>.<br/>
    /// </description>
    [DomName("height")]
    baa Height { get; }

    /// <title>result</title>
    /// <link rel="stylesheet" type="text/css" href="global.css">
    /// <description>
    /// result attribute as <a href="#InterfaceSVGAnimatedString">SVGAnimatedString</a>.<br/>
    /// </description>
    [DomName("result")]
    aagy Result { get; }

}
