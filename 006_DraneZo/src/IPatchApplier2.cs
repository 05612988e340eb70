/// <summary>
/// Applies search-and-replace patches to a character sequence view, either once or across an array
/// of integer ranges.
/// </summary>
internal interface IPatchApplier2
{
    bool HasPatches();
    ICharSequenceView ApplyPatch(ICharSequenceView text, string search, string replacement);
    ICharSequenceView ApplyPatches(ICharSequenceView text, int[][] ranges, string search, string replacement);
}
