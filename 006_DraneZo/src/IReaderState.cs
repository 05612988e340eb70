/// <summary>
/// Reader contract exposing its source and target, open and end-of-data checks, and Close.
/// </summary>
internal interface IReaderState
{
    lsm GetSource();
    wjl GetTarget();
    bool IsOpen();
    bool IsAtEnd();
    void Close();
}
