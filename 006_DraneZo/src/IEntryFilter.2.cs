/// <summary>
/// Applies a filter to an entry and supplies a label for it.
/// </summary>
internal interface IEntryFilter
{
    void Apply(alc entry);

    string GetLabel();
}
