/// <summary>
/// Accepts an entry for handling and exposes that entry and a result.
/// </summary>
internal interface IEntryHandler {
    void Handle(IEntry entry);
    IEntry GetEntry();
    jsc GetResult();
}
