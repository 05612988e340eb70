/// <summary>
/// COM-visible interface tagged with the ElementName SVGFilterPrimitiveStandardAttributes. Its five
/// read-only properties carry the names x, y, width, height and result; the first four are
/// AnimatedLength and result is a FilterOutput.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[global::ElementMarker]
[global::ElementName("SVGFilterPrimitiveStandardAttributes")]
[global::ExtensionKind((global::ElementKind)3)]
internal interface ISvgAttributes
{
        [ElementName("x")]
        AnimatedLength X2 { get; }
        [ElementName("y")]
        AnimatedLength Y2 { get; }
        [ElementName("width")]
        AnimatedLength Width2 { get; }
        [ElementName("height")]
        AnimatedLength Height2 { get; }
        [ElementName("result")]
        FilterOutput Result2 { get; }
}
