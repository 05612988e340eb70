/// <summary>
/// Resolves named style values on a char source, optionally within index ranges.
/// </summary>
internal interface IStyleResolver
{
    bool IsResolved();
    ICharSource ResolveStyle(ICharSource source, string name, string value);
    ICharSource ResolveStyle(ICharSource source, int[][] ranges, string name, string value);
}
