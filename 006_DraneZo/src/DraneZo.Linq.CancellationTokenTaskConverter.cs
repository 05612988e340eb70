/*
 * Keeps the pieces of one document source together: its name, a scheduler, a page tree reader over
 * the source, and a resource context built from the span, which is shared with the resolver
 * facade. CreateDocument builds a new PdfDocument from these on each call. ResolveContext wraps a
 * request around the single object cache, so every matcher it returns works on the same cache.
 * Dispose does nothing.
 */
using System;
using System.Xml;

internal sealed class PdfDocumentContext : ContextBase, IDisposable
{
	private readonly NodeType documentSource;

	private readonly string name;

	private readonly ResourceContext resourceContext;

	private readonly IScheduler scheduler;

	private readonly PageTreeReader pageTreeReader;

	private readonly ResolverFacade resolverFacade;

	private readonly VisitorBase visitor = VisitorBase.firg;

	private ExpressionBuilder objectCache = new ExpressionBuilder();

	public PdfDocumentContext(NodeType source, string name, SourceSpan2 span, IScheduler scheduler)
	{
		documentSource = source;
		this.name = name;
		resourceContext = new ResourceContext(span);
		this.scheduler = scheduler;
		pageTreeReader = new PageTreeReader(source);
		resolverFacade = new ResolverFacade(resourceContext);
	}

	public PdfDocument CreateDocument()
	{
		// Each call gets its own namespace manager and NameTable, so prefixes added for one
		// document are not seen by another.
		XmlNamespaceManager namespaceManager = new XmlNamespaceManager(new NameTable());
		return new PdfDocument(documentSource, namespaceManager, name, resourceContext, visitor, scheduler);
	}

	public PdfDocument CreateDocument(XmlNamespaceManager namespaceManager)
	{
		return new PdfDocument(documentSource, namespaceManager, name, resourceContext, visitor, scheduler);
	}

	public SelectorMatcher ResolveContext()
	{
		// Uses a default-valued request.
		return ResolveContext(default(ResolveRequest));
	}

	public SelectorMatcher ResolveContext(ResolveRequest request)
	{
		return new SelectorMatcher(request, objectCache);
	}

	public ResolverFacade GetResourceResolver()
	{
		return resolverFacade;
	}

	public ExpressionBuilder GetObjectCache()
	{
		return objectCache;
	}

	public void Dispose()
	{
	}
}
