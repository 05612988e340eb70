/// <summary>
/// Names three fill kinds: solid, texture and linear gradient. Solid is zero, so it is the default.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.All)]
internal enum FillKind2
{
    Solid,
    Texture,
    LinearGradient
}
