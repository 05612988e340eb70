/// <summary>
/// Resolves a pattern against a character sequence for a given culture into jagged int arrays, with
/// an optional start index.
/// </summary>
internal interface ILookupResolver
{
    bool IsReady();

    int[][] Resolve(ICharSequence sequence, string pattern, string culture, int startIndex);

    int[][] Resolve(ICharSequence sequence, string pattern, string culture);
}
