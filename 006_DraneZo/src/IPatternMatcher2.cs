/// <summary>
/// IRefParser extension testing rtk patterns, optionally from a ref position within a length.
/// </summary>
internal interface IPatternMatcher2 : IRefParser
{
    bool IsMatch(rtk pattern);
    bool TryMatch(rtk pattern, ref int position, int length);
}
