/// <summary>
/// Chained provider and XML node cursor that adds only an emptiness test.
/// </summary>
internal interface IPageContentItem : IChainedProvider, IXmlNodeCursor
{
    bool IsEmpty();
}
