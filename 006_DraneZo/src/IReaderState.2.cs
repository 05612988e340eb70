/// <summary>
/// Tracks a position, open and closed flags and a current IResourceRecord, with indexed access,
/// clearing, cloning and copying.
/// </summary>
internal interface IReaderState
{
    int GetPosition();
    bool IsOpen();
    void SetOpen(bool open);
    bool IsClosed();
    void SetClosed(bool closed);
    void SetCurrent(IResourceRecord record);
    IResourceRecord GetCurrent();
    IResourceRecord GetAt(int index);
    void Clear();
    IReaderState Clone();
    void CopyFrom(IReaderState other);
}
