/// <summary>
/// Declares three contracts: an indexed, seekable frame source that supports removal, a contract
/// for titled items, and a disposable measure source with a ratio, a pixel size and an owning
/// buffer.
/// </summary>
internal interface IFrameSource {
    void Initialize();
    int GetItem(int index);
    int Count();
    int GetPosition();
    void Reset(int index);
    void Reset();
    void Seek(int offset);
    void Remove(int index);
    int Length();
    string Title();
}
internal interface ITitled2 {
    string Title();
}
internal interface IMeasureSource : System.IDisposable {
    double Ratio();
    void SetRatio(double ratio);
    int Width();
    int Height();
    bool IsEnabled();
    IPixelBuffer Owner();
}
