/// <summary>
/// Creates a MatrixSurrogate frame from a transformer link and a download flag.
/// </summary>
internal interface IFrameFactory {
    MatrixSurrogate CreateFrame(bool downloadUndownloadableDocument, ITransformer link);
}
