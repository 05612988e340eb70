/// <summary>
/// Script-exposed addColorStop that takes a numeric offset and a color string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Internal)]
internal interface IGradientStop
{
    [BindingName("addColorStop")]
    void AddColorStop(double offset, string color);
}
