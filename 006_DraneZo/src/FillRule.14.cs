/// <summary>
/// Two fill rules, EvenOdd = 0 and NonZero = 1, so default(FillRule) is EvenOdd.
/// </summary>
internal enum FillRule
{
    EvenOdd,
    NonZero,
}
