/*
 * Caches page elements per document. GetInstance attaches one cache to a node's attribute bag.
 * LoadFont and ResolveByKey create an element on the first request for a key and return that same
 * element afterwards, while a second map from element to element lets IsCached test membership. A
 * separate dictionary links elements to document writers, and positioned elements are unwrapped to
 * their inner element before each lookup there, so a wrapper and its inner element share one
 * writer. RemoveUnreferenced arranges inline elements and evicts them from both caches.
 */
using System.Collections.Generic;

internal sealed class ObjectCache : IFontLoader
{
	private AttributeMap<string, IPageElement> elementsByKey = new AttributeMap<string, IPageElement>();

	private AttributeMap<IPageElement, IPageElement> cachedElements = new AttributeMap<IPageElement, IPageElement>();

	private Dictionary<IPageElement, IDocumentWriter> writers = new Dictionary<IPageElement, IDocumentWriter>();

	internal ObjectCache()
	{
	}

	public static ObjectCache GetInstance(IDocumentNode A_0)
	{
		IAttributeBag attributeBag = A_0.__n8d6144375f7b03cacd1ac4f6();
		// The first call for a bag creates the cache and stores it as the bag's owner; later calls
		// return that same instance.
		ObjectCache objectCache = attributeBag.GetOwner();
		if (objectCache == null)
		{
			objectCache = new ObjectCache();
			attributeBag.SetOwner(objectCache);
		}
		return objectCache;
	}

	public void RemoveUnreferenced()
	{
		string text = default(string);
		List<string> list = new List<string>();
		// Keys are gathered first and removed in a second loop, so neither map changes while its
		// Keys are being enumerated.
		foreach (string item in elementsByKey.Keys)
		{
			text = item;
			IPageElement element = elementsByKey[text];
			if (element.IsInline())
			{
				element.Arrange();
				list.Add(text);
			}
		}
		foreach (string item2 in list)
		{
			cachedElements.Remove(elementsByKey[item2]);
			elementsByKey.Remove(item2);
		}
	}

	public nvm LoadFont(IStyleMap A_0, IDocumentNode3 A_1, bool A_2, bool A_3, out string A_4)
	{
		// A_2 is not part of the key, so a later call that differs only in A_2 gets the element
		// created earlier, with the disabled state set at that time.
		string key = BuildKey(A_1, true, true, A_3);
		nvm nvm;
		if (!elementsByKey.ContainsKey(key))
		{
			nvm = (nvm)(object)PdfObjectFactory.euyh(PdfObjectFactory.euyg((IDocumentNode)A_0, A_1));
			elementsByKey[key] = nvm;
			cachedElements[nvm] = nvm;
			// Runs only for a new element: with both flags set it calls Invalidate, otherwise
			// SetDisabled receives A_2.
			if (A_2 && A_3)
			{
				nvm.Invalidate();
			}
			else
			{
				nvm.SetDisabled(A_2);
			}
		}
		else
		{
			nvm = (nvm)elementsByKey[key];
		}
		A_4 = A_0.GetStringValue(nvm).__nee7025cf913811a76fbcc71b();
		return nvm;
	}

	internal IPageElement ResolveByKey(IStyleMap A_0, fuj A_1, out string A_2)
	{
		string key = aagz.gtmi(A_1);
		IPageElement element;
		if (!elementsByKey.ContainsKey(key))
		{
			element = PdfObjectFactory.euxv((IDocumentNode)A_0, A_1);
			elementsByKey[key] = element;
			cachedElements[element] = element;
		}
		else
		{
			element = elementsByKey[key];
		}
		A_2 = A_0.GetStringValue(element).__nee7025cf913811a76fbcc71b();
		return element;
	}

	public void Register(IPageElement A_0, IDocumentWriter A_1)
	{
		IPageElement element = A_0;
		if (element.IsPositioned())
		{
			element = ((hzx)(object)element).__n373e433f1ba4c6d531357b19();
		}
		// Only the first writer registered for an element is kept; later registrations for it are
		// ignored.
		if (!writers.ContainsKey(element))
		{
			writers.Add(element, A_1);
		}
	}

	public void Unregister(IPageElement A_0)
	{
		RemoveHandler(A_0);
	}

	public void RemoveHandler(IPageElement A_0)
	{
		IPageElement element = A_0;
		if (element.IsPositioned())
		{
			element = ((hzx)(object)element).__n373e433f1ba4c6d531357b19();
		}
		if (writers.ContainsKey(element))
		{
			writers.Remove(element);
		}
	}

	public IDocumentWriter FindHandler(IPageElement A_0)
	{
		IDocumentWriter value = null;
		IPageElement element = A_0;
		if (element.IsPositioned())
		{
			element = ((hzx)(object)element).__n373e433f1ba4c6d531357b19();
		}
		if (writers.TryGetValue(element, out value))
		{
			return value;
		}
		return null;
	}

	public bool IsCached(IPageElement A_0)
	{
		// Accepts an nvm directly or the inner element of an hzx wrapper; an argument of neither
		// type leaves key null and returns false.
		nvm key = (object)A_0 as nvm;
		if (key == null)
		{
			hzx hzx = (object)A_0 as hzx;
			if (hzx != null)
			{
				key = (nvm)(object)hzx.__n373e433f1ba4c6d531357b19();
			}
		}
		if ((object)key != null && cachedElements.ContainsKey(key))
		{
			return true;
		}
		return false;
	}

	private string BuildKey(IDocumentNode3 A_0, bool A_1, bool A_2, bool A_3)
	{
		ifp ifp = (object)A_0 as ifp;
		// A node that is not an ifp contributes 0 as the first part of the key.
		uint num = ((ifp != null) ? ifp.__ndde58777920f26e15bb67cca().eycf().fklu() : 0u);
		return string.Format(StringTable.bbaj(1814458143), new object[] { num, A_0.GetTitle(), A_1, A_2, A_3 });
	}
}
