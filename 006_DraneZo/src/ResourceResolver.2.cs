/*
 * Base factory for DOM objects that builds document types, elements and attribute nodes around a
 * stored CreationContext, leaving document creation to subclasses. Both SetAttribute overloads
 * return a new NullListener whose HandleEvent does nothing.
 */
using System;

internal abstract class ResourceResolver : BrushBase4, IDOMImplementation, IElementFactory3
{
	private readonly CreationContext context;

	protected CreationContext GetApplication()
	{
		return context;
	}

	/// <summary>
	/// Takes no arguments, so it reports true for every query.
	/// </summary>
	public virtual bool HasFeature()
	{
		return true;
	}

	public virtual ResolveOptions CreateDocumentType(string qualifiedName, string publicId, string systemId)
	{
		// The fourth argument is always null, and the context's ActiveDocument at call time is
		// captured.
		return new ResolveOptions(qualifiedName, publicId, systemId, null, context.ActiveDocument);
	}

	public virtual Element6 CreateElement(ElementContext2 elementContext, DocumentContext document)
	{
		return new Element6(elementContext, document);
	}

	public virtual AttributeNode2 CreateRange(ElementContext2 elementContext, DocumentContext document)
	{
		return new AttributeNode2(elementContext, document);
	}

	public abstract DocumentContext CreateDocument(string namespaceUri, string qualifiedName, ResolveOptions options);

	public abstract DocumentContext CreateHtmlDocument(string title);

	public virtual FontHandle2 SetAttribute(EventListenerHost host, string name)
	{
		return new NullListener();
	}

	public virtual FontHandle2 SetAttribute(EventListenerHost host, object value)
	{
		return new NullListener();
	}

	/// <summary>
	/// Reports the interface type rather than the concrete subclass, so every subclass identifies
	/// as IDOMImplementation.
	/// </summary>
	public override Type GetInterfaceType()
	{
		return typeof(IDOMImplementation);
	}

	public ResourceResolver(CreationContext creationContext)
	{
		context = creationContext;
	}

	private sealed class NullListener : BrushBase4, FontHandle2
	{
		public void HandleEvent(DomEvent domEvent)
		{
		}

		public override Type GetInterfaceType()
		{
			return typeof(FontHandle2);
		}
	}
}
