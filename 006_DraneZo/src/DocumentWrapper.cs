/*
 * Wraps a Document and lazily builds, then caches, its resource index, page readers and catalog
 * from the raw document root. GetPages calls GetResources, so every page reader shares one
 * resource source. FindMatchingElement uses the cached pages to find the annotation for a template
 * element by page key and level.
 */
using DraneZo;
using System.Collections.Generic;

internal sealed class DocumentWrapper
{
	private Document document;

	private IContentSource resources;

	private List<PageBase> pages;

	private IDocumentCollection catalog;

	public DocumentWrapper(Document document)
	{
		this.document = document;
	}

	public Document GetDocument()
	{
		return document;
	}

	public IContentSource GetResources()
	{
		// Stays null, and is tried again on every call, while the root has no section or the
		// section has no dictionary.
		if (resources == null && document.rawDocument.GetRoot().GetSection() != null && document.rawDocument.GetRoot().GetSection()
			.GetDictionary() != null)
		{
			resources = new DocumentIndex(document.rawDocument.GetRoot().GetSection().GetDictionary());
		}
		return resources;
	}

	public List<PageBase> GetPages()
	{
		if (pages == null)
		{
			pages = new List<PageBase>();
			foreach (Page page in document.Pages)
			{
				// Pages are wrapped in enumeration order, and FindMatchingElement indexes this
				// list with page.Number - 1, so it expects 1-based numbers in that same order.
				pages.Add(new PageContentReader(page, GetResources()));
			}
		}
		return pages;
	}

	public IDocumentCollection GetCatalog()
	{
		if (catalog == null)
		{
			catalog = document.rawDocument.GetRoot().GetCollection();
		}
		return catalog;
	}

	public Annotation2 FindMatchingElement(IVersionProvider element)
	{
		Annotation2 result = null;
		if (element is TemplateSettings settings)
		{
			int level = settings.GetLevel();
			IChannelState state = element.GetState();
			// Walks up the parent chain until a node has a state or the root is reached; the loop
			// header does all the work.
			for (ITreeNode node = element; state == null && node.GetParent() != null; node = node.GetParent(), state = node.GetState())
			{
			}
			// A missing state or an entry that cannot be read as an integer gives -1.
			int number = ((state == null) ? (-1) : ExpressionHelper.ToInt32OrDefault(state.GetDictionary()[StringDecoder2.GetString(1580231747)], -1));
			foreach (Page page in document.Pages)
			{
				if (page.rawPage.GetDictionary()[StringDecoder2.GetString(1580231747)] == null || page.rawPage.GetDictionary()[StringDecoder2.GetString(1580231747)].GetSm() == null || page.rawPage.GetDictionary()[StringDecoder2.GetString(1580231747)].GetSm().ToInt32() != number)
				{
					continue;
				}
				foreach (Annotation2 item in ((INodeContainer)GetPages()[page.Number - 1]).GetItems())
				{
					if (item.GetLevel() == level)
					{
						return item;
					}
				}
				// Only the first page whose key matches is searched; with no item at the requested
				// level the method returns null.
				break;
			}
		}
		return result;
	}
}
