/// <summary>
/// Single-bit option values from 0x4 to 0x800; for example, EvenOddFill | NotRecover gives 0x500.
/// </summary>
internal enum LayoutOptions2
{
    DontApplySVGTransform = 0x4,
    DontRestoreTransform = 0x8,
    AsSingleRenderer = 0x10,
    DisableEffectRendering = 0x20,
    NotRecover = 0x100,
    HasStrokeAlignment = 0x200,
    EvenOddFill = 0x400,
    CounterMask = 0x800,
}
