/// <summary>
/// Renderer contract in which every method except Dispose takes a child collection and an image
/// decoder, and TriggerNamedSound has an overload that adds a render target. Dispose is declared
/// directly rather than by inheriting IDisposable, so a using statement cannot take this type.
/// </summary>
internal interface IPageRenderer5
{
    IChildCollection UndoHistoryMode(IChildCollection children, IImageDecoder decoder);

    IByteCursor TriggerNamedSound(IChildCollection children, IImageDecoder decoder, IOperationCallback callback);

    IByteCursor TriggerNamedSound(IRenderTarget target, IChildCollection children, IImageDecoder decoder, IOperationCallback callback);

    IByteCursor RegisterPageOutline(IChildCollection children, IImageDecoder decoder, IOperationCallback callback);

    void Dispose();
}
