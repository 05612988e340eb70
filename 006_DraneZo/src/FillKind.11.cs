/// <summary>
/// COM-visible fill kinds; Solid is 0, so it is also the value of an uninitialized FillKind.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Reveal(RevealOrder.Exposed)]
internal enum FillKind
{
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}
