/// <summary>
/// Writes into a render session, with an overload that also takes LoadOptions2.
/// </summary>
internal interface IElementWriter
{
    void Write(IRenderSession session);

    void Write(IRenderSession session, LoadOptions2 options);
}
