/// <summary>
/// Collects state edits for the enabled flag, a key/value pair, a count, a label and visibility,
/// with Commit and Rollback methods.
/// </summary>
internal interface IStateChanges
{
    void SetEnabledFlag(bool enabled);
    void SetPair(string? key, string? value);
    void SetCount(int count);
    void SetLabel(string? label);
    void Commit();
    void SetVisible(bool visible);
    void Rollback();
}
