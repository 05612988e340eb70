/// <summary>
/// Combines a base URI with relative text and a fragment, optionally guided by int ranges.
/// </summary>
internal interface IUriBuilder
{
    bool IsAbsolute();
    ICharSequence Combine(ICharSequence baseUri, string relative, string fragment);
    ICharSequence Combine(ICharSequence baseUri, int[][] ranges, string relative, string fragment);
}
