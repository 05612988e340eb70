/// <summary>
/// Reads an ISelectionFilter from a buffer segment at an offset.
/// </summary>
internal interface IBufferReader
{
    ISelectionFilter ReadAt(BufferSegment buffer, int offset);
}
