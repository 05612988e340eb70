/// <summary>
/// Start and end callbacks, each receiving an ArchiveEntry.
/// </summary>
interface IEntryHandler
{
    void HandleStart(ArchiveEntry entry);
    void HandleEnd(ArchiveEntry entry);
}
