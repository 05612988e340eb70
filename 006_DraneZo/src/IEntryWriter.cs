/// <summary>
/// Writes a teltavan entry with the help of a supplied format applier.
/// </summary>
internal interface IEntryWriter
{
    void WriteEntry(teltavan entry, IFormatApplier applier);
}
