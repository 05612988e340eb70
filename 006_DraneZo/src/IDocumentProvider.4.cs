/// <summary>
/// Single-method provider; GetDocument returns an IEncoderOptions instance.
/// </summary>
internal interface IDocumentProvider
{
    IEncoderOptions GetDocument();
}
