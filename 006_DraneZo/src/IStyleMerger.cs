/// <summary>
/// Merges a name and value into a char sequence, either whole or over int ranges, behind an
/// IsSupported check.
/// </summary>
internal interface IStyleMerger
{
    bool IsSupported();
    ICharSequence Merge(ICharSequence source, string name, string value);
    ICharSequence Merge(ICharSequence source, int[][] ranges, string name, string value);
}
