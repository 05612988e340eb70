/// <summary>
/// Path fill rule with explicit values EvenOdd = 0 and NonZero = 1, so EvenOdd is the default.
/// </summary>
internal enum FillRule
{
    EvenOdd = 0,
    NonZero =1,
}
