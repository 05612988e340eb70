/// <summary>
/// Extends INode3 and IElementContext with a long offset, capacity and length, a stream reader,
/// indexed node access, and a pending node buffer that can be replaced or flushed.
/// </summary>
internal interface IBufferedNode : INode3, IElementContext
{
    long GetOffset();
    void SetOffset(long offset);

    long GetCapacity();
    void SetCapacity(long capacity);

    long GetLength();

    IStreamReader GetReader();

    bool IsBuffered();

    INodeCollection GetNodes();

    long GetSize();

    IOutlineNode GetNodeAt(int index, int count);

    INodeCollection GetPendingBuffer();

    void SetBuffer(INodeCollection buffer);

    void Flush();
}
