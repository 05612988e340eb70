/// <summary>
/// Write returns an AffineMatrix from context, session, target and flag; Begin, End, Flush and
/// SetTransform accompany it.
/// </summary>
internal interface IDocumentWriter
{

    AffineMatrix Write(IPageContext2 context, IParserSession session, OutputTarget target, bool flag);

    void Flush();

    void Begin();

    void End();

    void SetTransform(AffineMatrix p0);
}
