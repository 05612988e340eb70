/// <summary>
/// DOM interface exposing addColorStop, taking a double offset and a color string.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[ElementKindAttribute(ApiLevel.Public)]
internal interface IGradientStop
{
    [SvgElementAttribute("addColorStop")]
    void AddColorStop(double offset, string color);
}
