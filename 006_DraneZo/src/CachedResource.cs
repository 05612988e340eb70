/*
 * Lazily turns entries of this dictionary into cached IFieldNode views and can build the root
 * entry on demand. Each getter runs only while its cache field is null and its key is present: it
 * takes the entry's node, passes it to PdfObjectFactory.fpyh and keeps the result, so later calls
 * return that same object. GetRootCache can also create the root entry, together with a child
 * array entry, when asked. RemoveItem makes sure the root exists, walks down to a leaf, and
 * inserts a new entry there under a name that is unused among that leaf's entries.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class CachedResource : PdfDictionary, IStyleSheet2, INamedNodeCollection, PdfObject, INodeContainer, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
	/// <summary>
	/// Cache fields are filled once by their getters and never cleared in this class, so a later
	/// change to the dictionary entry is not reflected in them.
	/// </summary>
	private IFieldNode rootCache;

	private IFieldNode bindingsCache;

	private IFieldNode layersCache;

	private IFieldNode rulesCache;

	private IFieldNode groupsCache;

	public IFieldNode GetRules()
	{
		// If the entry yields a null node, the cache stays null and the lookup runs again on the
		// next call.
		if (this.rulesCache == null && this.Contains(StringTable5.Lookup(-845039367)))
		{
			IFlowNode node = this.Get(StringTable5.Lookup(-845039367)).__nbad25f458777881a9093bb20();
			if (node != null)
			{
				this.rulesCache = PdfObjectFactory.fpyh(node);
			}
		}
		return this.rulesCache;
	}

	public IFieldNode GetFonts()
	{
		return this.GetRootCache(false);
	}

	/// <summary>
	/// Reuses the stored root entry, or stores a new IPropertyOwner over an empty dictionary under
	/// the fixed root key. It then makes sure the root holds a second-key entry backed by a new
	/// PdfArray2. It returns the root, not that child.
	/// </summary>
	private IFlowNode CreateRootNode(string key)
	{
		IFlowNode root = null;
		if (this.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844186094)))
		{
			root = this.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844186094)].__nbad25f458777881a9093bb20();
		}
		else
		{
			root = new IPropertyOwner((INodeContainer)this, this.GetStyle().__nef2440aa2bac8786f18bb920(), 0, new PdfDictionary((INodeContainer)this));
			this.Set(StringTable5.Lookup(-844186094), (PdfObject)root);
		}
		IFlowNode child = null;
		if (root.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-845039371)))
		{
			child = root.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845039371)].__nbad25f458777881a9093bb20();
		}
		else
		{
			child = new IPropertyOwner((INodeContainer)this, this.GetStyle().__nef2440aa2bac8786f18bb920(), 0, new PdfArray2((INodeContainer)this));
			root.__n60ce7a6f460d0f6727ed136b().Set(StringTable5.Lookup(-845039371), (PdfObject)child);
		}
		return root;
	}

	/// <summary>
	/// With create false and no root key, this returns null and caches nothing. A stored value that
	/// fails the __na9ba3e4f7fefeb85a82d1be0 check is wrapped with fpxr for the cache only and is
	/// not written back, unlike in GetLayers.
	/// </summary>
	public IFieldNode GetRootCache(bool create)
	{
		if (this.rootCache == null)
		{
			if (this.Contains(StringTable5.Lookup(-844186094)))
			{
				PdfObject value = this.Get(StringTable5.Lookup(-844186094));
				IFlowNode node;
				if (value.__na9ba3e4f7fefeb85a82d1be0())
				{
					node = value.__nbad25f458777881a9093bb20();
				}
				else
				{
					node = PdfObjectFactory.fpxr((INodeContainer)this, this.GetStyle().__nef2440aa2bac8786f18bb920(), 0, value);
				}
				this.rootCache = PdfObjectFactory.fpyh(node);
			}
			else if (create)
			{
				this.rootCache = PdfObjectFactory.fpyh(this.CreateRootNode(StringTable5.Lookup(-844186094)));
			}
		}
		return this.rootCache;
	}

	/// <summary>
	/// A stored value without a node is wrapped in an IPropertyOwner and written back first. The
	/// cache is then built from the re-read entry, so the dictionary and the cache share the same
	/// wrapper.
	/// </summary>
	public IFieldNode GetLayers()
	{
		if (this.layersCache == null && this.Contains(StringTable5.Lookup(-844165156)))
		{
			PdfObject value = this.Get(StringTable5.Lookup(-844165156));
			if (value.__nbad25f458777881a9093bb20() == null)
			{
				value = new IPropertyOwner((INodeContainer)this, ((INodeContainer)this).GetStyle().__nef2440aa2bac8786f18bb920(), 0, value);
				this.Set(StringTable5.Lookup(-844165156), value);
			}
			this.layersCache = PdfObjectFactory.fpyh(this.Get(StringTable5.Lookup(-844165156)).__nbad25f458777881a9093bb20());
		}
		return this.layersCache;
	}

	public IFieldNode GetGroups()
	{
		if (this.groupsCache == null && this.Contains(StringTable5.Lookup(-844161379)))
		{
			// Unlike layers, the value is not wrapped here, so fpyh receives whatever the node
			// accessor returns, which may be null.
			this.groupsCache = PdfObjectFactory.fpyh(this.Get(StringTable5.Lookup(-844161379)).__nbad25f458777881a9093bb20());
		}
		return this.groupsCache;
	}

	public IFieldNode GetBindings()
	{
		if (this.bindingsCache == null && this.Contains(StringTable5.Lookup(-844161360)))
		{
			this.bindingsCache = PdfObjectFactory.fpyh(this.Get(StringTable5.Lookup(-844161360)).__nbad25f458777881a9093bb20());
		}
		return this.bindingsCache;
	}

	public void RemoveItem(string name)
	{
		// Before the Add, GetFonts returns null and leaves rootCache null. The second GetFonts
		// call below therefore sees the new key and builds the cache.
		if (this.GetFonts() == null)
		{
			IFieldNode value = PdfObjectFactory.fpyi(this);
			this.Add(StringTable5.Lookup(-844186094), (PdfObject)value);
		}
		IFieldNode root = this.GetFonts();
		if (root != null)
		{
			// When the root has no children, the call is made for its effect on the root; its
			// return value is discarded here.
			if (root.__n0208703f8b924ff8221c56c3() == null || root.__n0208703f8b924ff8221c56c3().Length == 0)
			{
				root.__nfe5649fa18d4c0e24c15fbf6();
			}
			if (root.__n0208703f8b924ff8221c56c3() != null)
			{
				IFieldNode leaf = root.__n0208703f8b924ff8221c56c3()[0];
				// Descends until __n12bd39ac4650f9e3049bbe8c is true, taking the first child or,
				// when a node has none, the node that __nfe5649fa18d4c0e24c15fbf6 returns.
				while (!leaf.__n12bd39ac4650f9e3049bbe8c())
				{
					if (leaf.__n0208703f8b924ff8221c56c3() == null || leaf.__n0208703f8b924ff8221c56c3().Length == 0)
					{
						leaf = leaf.__nfe5649fa18d4c0e24c15fbf6();
					}
					else
					{
						leaf = leaf.__n0208703f8b924ff8221c56c3()[0];
					}
				}
				IStyledCollection collection = PdfObjectFactory.fqbz((INodeContainer)this, name);
				IFlowNode node = PdfObjectFactory.fpxr((INodeContainer)this, this.GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)collection);
				// The key is built from a fixed prefix and the leaf's existing entries, so it does
				// not match any of their names.
				leaf.__n42913b642f57d0ebc19bc460(PdfObjectFactory.fpxv(CachedResource.CreateUniqueName(StringTable5.Lookup(-844161201), leaf.__n6b7d30f2bf2b4b0d97b40daa()), (INodeContainer)this), node);
			}
		}
	}

	/// <summary>
	/// Whenever the candidate matches an existing name, the index goes up and the scan restarts
	/// from item 0, since i is set to -1 and then incremented. Example: names formatted with
	/// indices 1 and 0, in that order: the first pass matches 0 and moves to 1, the rescan matches
	/// 1 and moves to 2, and the final pass finds no match, so 2 is used. An empty array gives
	/// index 0.
	/// </summary>
	private static string CreateUniqueName(string prefix, NamedValue4[] items)
	{
		int index = 0;
		string format = prefix + StringTable5.Lookup(-844737900);
		for (int i = 0; i < items.Length; i++)
		{
			if (string.Format(format, index) == items[i].fyar().ToString())
			{
				i = -1;
				index++;
			}
		}
		return string.Format(format, index);
	}
}
