/// <summary>
/// COM-visible paint kinds: solid, texture or linear gradient, with Solid as zero.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ElementKindAttribute(ApiLevel.Public)]
internal enum PaintKind
{
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}
