/// <summary>
/// Filter modes: None, Sub, Up, Average and Paeth at 0 to 4, then Adaptive, Exhaustive and Default.
/// </summary>
internal enum ModeKind : int {
    None = 0,
    Sub = 1,
    Up = 2,
    Average = 3,
    Paeth = 4,
    Adaptive = 5,
    Exhaustive = 6,
    Default = 7
}
