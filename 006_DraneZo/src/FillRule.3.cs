/// <summary>
/// Chooses the even-odd or nonzero fill rule, numbered 0 and 1.
/// </summary>
internal enum FillRule
{
    EvenOdd = 0,
    NonZero = 1,
}
