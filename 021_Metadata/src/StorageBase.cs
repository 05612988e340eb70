/// <summary>
/// Gives each subclass instance its own processing-instruction matcher, an XmpPacketReader2 created
/// at construction.
/// </summary>
internal class StorageBase {
    protected readonly IProcessingInstructionMatcher store;
    protected StorageBase() {
        store = new XmpPacketReader2();
    }
}
