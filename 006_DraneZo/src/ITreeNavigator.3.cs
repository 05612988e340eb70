/// <summary>
/// A linked tree node with settable parent and next links, processed into a render target.
/// </summary>
internal interface ITreeNavigator
{
    ITreeNavigator GetParent();
    void SetParent(ITreeNavigator parent);
    ITreeNavigator GetNext();
    void SetNext(ITreeNavigator next);
    void Process(IRenderTarget2 target);
}
