/*
 * CSS margin rule that exposes a name and a style declaration, with DomName attributes on the
 * members.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[DomName("CSSMarginRule")]
[ElementMarker]
[Config(ElementFlags.Visible | ElementFlags.Scriptable)]
internal interface IMarginRule : ICssRule2
{
    [DomName("name")]
    string Name { get; }

    [DomName("style")]
    ICssStyleDeclaration Style { get; }
}
