/// <summary>
/// Int-backed choice between the even-odd (0) and non-zero (1) fill rules.
/// </summary>
internal enum FillRule : int
{
    EvenOdd = 0,
    NonZero = 1,
}
