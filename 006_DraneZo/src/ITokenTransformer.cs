/// <summary>
/// Both Replace overloads return an ITextIterator; the second also takes a jagged int[][] of
/// ranges.
/// </summary>
internal interface ITokenTransformer
{
    bool IsMatch();

    ITextIterator Replace(ITextIterator iterator, string oldValue, string newValue);

    ITextIterator Replace(ITextIterator iterator, int[][] ranges, string oldValue, string newValue);
}
