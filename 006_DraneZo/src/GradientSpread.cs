/// <summary>
/// Lists the three ways a gradient can continue past its ends: pad, repeat or reflect.
/// </summary>
internal enum GradientSpread {
    Pad,
    Repeat,
    Reflect
}
