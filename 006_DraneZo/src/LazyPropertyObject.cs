/// <summary>
/// A dictionary node that wraps some of its entries as tree objects through
/// PdfObjectFactory.CreateOutline and caches each wrapper in a field the first time the lookup
/// succeeds. A missing entry yields null and is looked up again on the next call. ResolveValue can
/// also create its entry, as an empty dictionary holding an empty array. AddSignatureField descends
/// that tree to a leaf and adds a new field there under a generated unique name.
/// </summary>
internal sealed class LazyPropertyObject : DictionaryNode, IObjectDictionary, INamedValueMap, IStreamObject, DocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStreamObject>>, System.Collections.IEnumerable
{
	private ITreeNode2 pageObject;

	private ITreeNode2 colorObject;

	private ITreeNode2 wrappedEntryObject;

	private ITreeNode2 entryObject;

	private ITreeNode2 outlineObject;

	[System.Runtime.CompilerServices.SpecialName]
	public ITreeNode2 GetOrCreateEntry()
	{
		// The cache is filled only when the key exists and its GetWav() result is non-null;
		// otherwise null is returned and the lookup is repeated on the next call.
		if (entryObject == null && ContainsKey(StringDecoder2.GetString(1580230512)))
		{
			IChannelState state = GetChild(StringDecoder2.GetString(1580230512)).GetWav();
			if (state != null)
			{
				entryObject = PdfObjectFactory.CreateOutline(state);
			}
		}
		return entryObject;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ITreeNode2 GetPageObject()
	{
		// This never creates the entry; only ResolveValue(true) does.
		return ResolveValue(false);
	}

	/// <summary>
	/// Reuses the entry under the fixed key, or adds a LazyPdfObject that wraps an empty
	/// DictionaryNode. It then makes sure that entry has an inner child holding an empty
	/// JsonArrayNode. The outer entry is returned, not the child.
	/// </summary>
	private IChannelState CreateRootEntry(string name)
	{
		IChannelState root = null;
		if (__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1581218486)))
		{
			root = __na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1581218486)].GetWav();
		}
		else
		{
			root = new LazyPdfObject((DocumentContext)this, __nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)new DictionaryNode((DocumentContext)this));
			AddChild(StringDecoder2.GetString(1581218486), (IStreamObject)root);
		}
		IChannelState child = null;
		if (root.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580230524)))
		{
			child = root.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580230524)].GetWav();
		}
		else
		{
			child = new LazyPdfObject((DocumentContext)this, __nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)new JsonArrayNode((DocumentContext)this));
			root.__na9da9eac0c02df734c1add76().AddChild(StringDecoder2.GetString(1580230524), (IStreamObject)child);
		}
		return root;
	}

	public ITreeNode2 ResolveValue(bool create)
	{
		if (pageObject == null)
		{
			if (ContainsKey(StringDecoder2.GetString(1581218486)))
			{
				IStreamObject entry = GetChild(StringDecoder2.GetString(1581218486));
				IChannelState state;
				// An entry that already has state is used as is; otherwise it is wrapped with
				// CreateDictionaryWithParent first.
				if (entry.HasWav())
				{
					state = entry.GetWav();
				}
				else
				{
					state = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this, __nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, entry);
				}
				pageObject = PdfObjectFactory.CreateOutline(state);
			}
			else if (create)
			{
				// The entry is created only when it is absent and the caller passes create as
				// true.
				pageObject = PdfObjectFactory.CreateOutline(CreateRootEntry(StringDecoder2.GetString(1581218486)));
			}
		}
		return pageObject;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ITreeNode2 GetOrWrapEntry()
	{
		if (wrappedEntryObject == null && ContainsKey(StringDecoder2.GetString(1581159624)))
		{
			IStreamObject entry = GetChild(StringDecoder2.GetString(1581159624));
			// An entry whose GetWav() is null is replaced in the dictionary by a LazyPdfObject
			// wrapping it, and the entry is then read again before it is wrapped as a tree object.
			if (entry.GetWav() == null)
			{
				entry = new LazyPdfObject((DocumentContext)this, ((DocumentContext)this).__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, entry);
				AddChild(StringDecoder2.GetString(1581159624), entry);
			}
			wrappedEntryObject = PdfObjectFactory.CreateOutline(GetChild(StringDecoder2.GetString(1581159624)).GetWav());
		}
		return wrappedEntryObject;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ITreeNode2 GetOutlineObject()
	{
		if (outlineObject == null && ContainsKey(StringDecoder2.GetString(1581180297)))
		{
			outlineObject = PdfObjectFactory.CreateOutline(GetChild(StringDecoder2.GetString(1581180297)).GetWav());
		}
		return outlineObject;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ITreeNode2 GetColorObject()
	{
		if (colorObject == null && ContainsKey(StringDecoder2.GetString(1581180332)))
		{
			colorObject = PdfObjectFactory.CreateOutline(GetChild(StringDecoder2.GetString(1581180332)).GetWav());
		}
		return colorObject;
	}

	public void AddSignatureField(string name)
	{
		// When the root is absent it is created and stored. The lookup that follows then finds the
		// key and caches the resolved tree.
		if (GetPageObject() == null)
		{
			ITreeNode2 root = PdfObjectFactory.CreateOutlineRoot(this);
			SetChild(StringDecoder2.GetString(1581218486), (IStreamObject)root);
		}
		ITreeNode2 tree = GetPageObject();
		if (tree == null)
		{
			return;
		}
		// A root with no children gets one call to __n81d72c2ccaf89fa85bbab05c. If children are
		// still null after that, the method returns without adding anything.
		if (tree.GetChildren() == null || tree.GetChildren().Length == 0)
		{
			tree.__n81d72c2ccaf89fa85bbab05c();
		}
		if (tree.GetChildren() == null)
		{
			return;
		}
		ITreeNode2 leaf = tree.GetChildren()[0];
		// Follows first children down until __ndeaabe4b8a9c6bc8a2c737d3 returns true. At a node
		// with no children, the result of __n81d72c2ccaf89fa85bbab05c becomes the next node.
		while (!leaf.__ndeaabe4b8a9c6bc8a2c737d3())
		{
			if (leaf.GetChildren() == null || leaf.GetChildren().Length == 0)
			{
				leaf = leaf.__n81d72c2ccaf89fa85bbab05c();
			}
			else
			{
				leaf = leaf.GetChildren()[0];
			}
		}
		IKeyedEnumerable field = PdfObjectFactory.CreateSignatureField(this, name);
		IChannelState fieldState = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this, __nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)field);
		// The field is added to the leaf under a name from MakeUniqueName, built from a decoded
		// prefix and the leaf's existing pairs.
		leaf.__na9daade0179e1daecc2a0426(PdfObjectFactory.CreateStringObjectFromText(MakeUniqueName(StringDecoder2.GetString(1581180351), leaf.__n7535d0428b4be4b2f722cfea()), (DocumentContext)this), fieldState);
	}

	/// <summary>
	/// Returns the smallest index, counting from 0, whose formatted name matches the key of no
	/// existing pair.
	/// </summary>
	private static string MakeUniqueName(string prefix, ValuePair4[] existing)
	{
		int index = 0;
		string format = prefix + StringDecoder2.GetString(1580725153);
		int position = 0;
		while (position < existing.Length)
		{
			if (string.Format(format, index) == existing[position].First().ToString())
			{
				// On a match, setting position to -1 and then incrementing it restarts the scan
				// from the first pair with the next index. If the names for 0 and 1 exist, in any
				// order, the result uses 2.
				position = -1;
				index++;
			}
			position++;
		}
		return string.Format(format, index);
	}
}
