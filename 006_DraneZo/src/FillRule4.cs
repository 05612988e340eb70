/// <summary>
/// Selects between the even-odd fill rule (0) and the non-zero fill rule (1).
/// </summary>
internal enum FillRule4 : int {
    EvenOdd = 0,
    NonZero = 1,
}
