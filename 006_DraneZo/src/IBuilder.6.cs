/// <summary>
/// Graphics context whose text-node add, remove and insert calls each return an IBuilder, plus
/// cloning.
/// </summary>
internal interface IBuilder : IGraphicsContext4
{
    IBuilder Add(ITextNode node);
    IBuilder Clone();
    IBuilder Remove(ITextNode node);
    IBuilder Insert(ITextNode node, IPdfDictionary2 target);
}
