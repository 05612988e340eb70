/// <summary>
/// Predicate that says whether a given EntryRecord is accepted.
/// </summary>
internal interface IEntryFilter
{
    bool Accepts(EntryRecord entry);
}
