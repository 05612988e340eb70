/// <summary>
/// Combines a reader session with page content to produce one result object.
/// </summary>
internal interface ICombiner
{
    aafj Combine(IReaderSession session, IPageContent content);
}
