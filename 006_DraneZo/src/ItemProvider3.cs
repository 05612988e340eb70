/// <summary>
/// Lazily builds and caches two HandlerRegistry instances. Default BuildOptions use the host's
/// primary source items. Any other options use the secondary source's default items, and the
/// options seen on that first call are kept for all later calls. Visitors are built from the
/// secondary source's writer at the given index, with the builder chosen by its code 1 to 6. Other
/// codes give null, and codes 5 and 6 also receive this provider.
/// </summary>
internal sealed class ItemProvider3 : IStyleResolver4, IFactory2
{
	private readonly IDocumentStyle documentStyle;

	private HandlerRegistry primaryRegistry;

	private HandlerRegistry secondaryRegistry;

	public ItemProvider3(IDocumentStyle style)
	{
		documentStyle = style;
	}

	IRangeVisitor IStyleResolver4.CreateVisitor(BuildOptions options, int index)
	{
		return CreateVisitorAt(index, options);
	}

	public IHandlerRegistry GetTable(BuildOptions options)
	{
		if (options == default(BuildOptions))
		{
			if (primaryRegistry == null)
			{
				primaryRegistry = new HandlerRegistry(documentStyle.Host().GetPrimarySource().GetItems(), options, this);
			}
			return primaryRegistry;
		}
		if (secondaryRegistry == null)
		{
			secondaryRegistry = new HandlerRegistry(documentStyle.Host().GetSecondarySource().GetDefaultItems(), options, this);
		}
		return secondaryRegistry;
	}

	private IRangeVisitor CreateVisitorAt(int index, BuildOptions options)
	{
		OffsetWriter writer = documentStyle.Host().GetSecondarySource().GetWriters()[index];
		switch (writer.GetCode())
		{
		default:
			return null;
		case 1:
			return new VbaStepBuilder(writer, options);
		case 2:
			return new ItemTableInitializer(writer, options);
		case 3:
			return new ElementCollectionBuilder(writer, options);
		case 4:
			return new ColumnsInitializer(writer, options);
		case 5:
			return new SlotBinder(writer, options, this);
		case 6:
			return new ChildBuilder2(writer, options, this);
		}
	}
}
