/// <summary>
/// Registers SequenceItems under uint pointers, remaps pointers, and fetches, peeks at or resolves
/// items by pointer.
/// </summary>
interface IPointerTable
{
    uint Register(SequenceItem item);
    void Remap(uint source, uint target);
    SequenceItem Fetch(uint pointer);
    SequenceItem Peek(uint pointer);
    SequenceItem Resolve(PointerKey key, uint pointer);
}
