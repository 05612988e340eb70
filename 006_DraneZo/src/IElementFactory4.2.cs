/// <summary>
/// Factory that builds a resolved item from a context and a template of one of four kinds: block,
/// inline, image or table. Each kind has two overloads, one taking the source as a string and one
/// as a stream provider, making eight methods in all.
/// </summary>
internal interface IElementFactory4
{
	IResolvedItem CreateElement(ElementFactoryContext context, BlockTemplate template, string source);
	IResolvedItem CreateElement(ElementFactoryContext context, BlockTemplate template, IStreamProvider2 source);
	IResolvedItem CreateElement(ElementFactoryContext context, InlineTemplate template, string source);
	IResolvedItem CreateElement(ElementFactoryContext context, InlineTemplate template, IStreamProvider2 source);
	IResolvedItem CreateElement(ElementFactoryContext context, ImageTemplate template, string source);
	IResolvedItem CreateElement(ElementFactoryContext context, ImageTemplate template, IStreamProvider2 source);
	IResolvedItem CreateElement(ElementFactoryContext context, TableTemplate template, string source);
	IResolvedItem CreateElement(ElementFactoryContext context, TableTemplate template, IStreamProvider2 source);
}
