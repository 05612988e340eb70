/*
 * Holds a list of child document nodes, together with paragraph and run properties that are
 * created on first access. Attach sets the node's parent to this host before adding it to the
 * list. Bind stores the context holder and hands its config cache to the registry, the tab stops
 * and the event hub. It goes through the lazy getters, so calling it first also creates those
 * objects.
 */
using System.Collections.Generic;

internal sealed class ComponentHost3
{
	private RunProperties runProperties;
	private ParagraphProperties paragraphProperties;
	private ContextHolder14 context;
	private List<IDocumentNode2> items = new List<IDocumentNode2>();

	public ComponentHost3()
	{
	}

	public void Attach(IDocumentNode2 node)
	{
		node.SetParent(this);
		items.Add(node);
	}

	internal void Bind(ContextHolder14 holder)
	{
		context = holder;
		GetRegistry().AddContextProvider(holder.GetConfigCache());
		GetRegistry().GetTabStops().SetSourceContext(this, holder.GetConfigCache());
		GetEventHub().SetSourceContext(this, holder.GetConfigCache());
	}

	public List<IDocumentNode2> GetItems()
	{
		return items;
	}

	public ParagraphProperties GetRegistry()
	{
		if (paragraphProperties == null)
		{
			paragraphProperties = new ParagraphProperties();
		}
		return paragraphProperties;
	}

	public RunProperties GetEventHub()
	{
		if (runProperties == null)
		{
			runProperties = new RunProperties();
		}
		return runProperties;
	}

	public ContextHolder14 GetSource()
	{
		return context;
	}
}
