/// <summary>
/// Three int-backed modes, numbered 0 to 2; Any is zero, so an unset FlowMode field reads as Any.
/// </summary>
internal enum FlowMode : int {
    Any = 0,
    Block = 1,
    Flow = 2,
}
