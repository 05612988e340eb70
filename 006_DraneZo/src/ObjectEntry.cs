/// <summary>
/// Pairs a position, set from the constructor's page number, with an EntryCache reference.
/// </summary>
internal sealed class ObjectEntry{public int Position; public EntryCache Reference;public ObjectEntry(int pageNumber,EntryCache pt){Reference=pt;Position=pageNumber;}}
