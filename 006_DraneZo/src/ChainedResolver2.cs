/// <summary>
/// Routes document and element creation between two factories by namespace or prefix. Document
/// creation goes to the marked factory when the namespace matches MarkerKey3, and to the default
/// factory otherwise, while HTML documents and event sinks always go to the default. Annotation
/// creation checks the name's prefix: MarkerKey3 goes to the marked factory, MarkerKey1 goes to the
/// default, and any other prefix yields a plain Element6 built here without either factory.
/// </summary>
internal sealed class ChainedResolver2 : DocumentFactoryBase
{
	private readonly DocumentFactoryBase markedFactory;

	private readonly DocumentFactoryBase defaultFactory;

	public ChainedResolver2(DocumentSession2 session, DocumentFactoryBase marked, DocumentFactoryBase fallback)
		: base(session)
	{
		markedFactory = marked;
		defaultFactory = fallback;
	}

	public override DomDocument __na19871dbac444ed719caf361(string namespaceUri, string qualifiedName, DocumentTypeNode doctype)
	{
		// The full namespace URI decides the route here, whereas annotation creation tests only
		// the qualified name's prefix.
		if (Config2.MarkerKeys.MarkerKey3.EqualsText(namespaceUri))
		{
			return markedFactory.__na19871dbac444ed719caf361(namespaceUri, qualifiedName, doctype);
		}
		return defaultFactory.__na19871dbac444ed719caf361(namespaceUri, qualifiedName, doctype);
	}

	public override DomDocument CreateHtmlDocument(string title)
	{
		return defaultFactory.CreateHtmlDocument(title);
	}

	public override IEventListener CreateSink(EventTarget target, string value)
	{
		return defaultFactory.CreateSink(target, value);
	}

	public override IEventListener CreateSink(EventTarget target, object value)
	{
		return defaultFactory.CreateSink(target, value);
	}

	public override Element6 CreateAnnotation(QualifiedName name, DomDocument document)
	{
		if (Config2.MarkerKeys.MarkerKey3.EqualsText(name.Prefix()))
		{
			return markedFactory.CreateAnnotation(name, document);
		}
		if (Config2.MarkerKeys.MarkerKey1.EqualsText(name.Prefix()))
		{
			return defaultFactory.CreateAnnotation(name, document);
		}
		return new Element6(name, document);
	}
}
