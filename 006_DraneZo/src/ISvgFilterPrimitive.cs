/*
 * Scriptable interface tagged SVGFilterPrimitiveStandardAttributes exposing get-only x, y, width
 * and height as LengthBinder values and result as an SvgAnimatedString; every Tag string matches
 * its member name.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGFilterPrimitiveStandardAttributes")]
[Scope(ElementKind.Interface)]
internal interface ISvgFilterPrimitive {
    [Tag("x")]
    LengthBinder x { get; }
    [Tag("y")]
    LengthBinder y { get; }
    [Tag("width")]
    LengthBinder width { get; }
    [Tag("height")]
    LengthBinder height { get; }
    [Tag("result")]
    SvgAnimatedString result { get; }

}
