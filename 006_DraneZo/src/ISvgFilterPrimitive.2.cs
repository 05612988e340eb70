/// <summary>
/// COM-visible filter primitive attributes: x, y, width and height as animated lengths, and result
/// as an animated string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("SVGFilterPrimitiveStandardAttributes")]
[ComInterfaceType(ComponentPriority.High)]
internal interface ISvgFilterPrimitive{[ScriptName("x")]
ISvgAnimatedLength X{get;}
[ScriptName("y")]
ISvgAnimatedLength Y{get;}
[ScriptName("width")]
ISvgAnimatedLength Width{get;}
[ScriptName("height")]
ISvgAnimatedLength Height{get;}
[ScriptName("result")]
ISvgAnimatedString Result{get;}}
