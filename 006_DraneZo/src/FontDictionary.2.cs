/*
 * Presents a font descriptor dictionary as typed getters and setters. Each accessor looks up one
 * fixed key in the dictionary reached through GetNext, unwraps the stored object and converts it
 * to a number, name, rectangle, text range, collection or appearance. It is built either around an
 * existing flow node or from scratch with seven entries. The rendering state decides behaviour in
 * three places: its descriptor name changes how some numeric entries are checked, and its concrete
 * type (CffFont or CidFont) decides whether the encoding set and link annotation can be built.
 * Several derived values are computed on first read and cached in fields.
 */
using System;

internal sealed class FontDictionary : IPropertyOwner, IDomNode, IFlowNode, PdfObject, INodeContainer
{
	/// <summary>
	/// Never null after construction: the first constructor throws for null, and the second calls
	/// state.GetStyle() before this field is assigned.
	/// </summary>
	private readonly ITextRenderingState descriptorState;

	/// <summary>
	/// Cached result of GetParentDocument, or the value last passed to SetParentDocument.
	/// </summary>
	private EncodingSet encodingSet;

	/// <summary>
	/// Cached result of GetUserData, or the value last passed to SetUserData.
	/// </summary>
	private LinkAnnotation linkAnnotation;

	/// <summary>
	/// Filled by ParseName on the first GetNodeName call; null means it has not been parsed yet.
	/// </summary>
	private string nodeName;

	/// <summary>
	/// Second output of SplitPath in ParseName.
	/// </summary>
	private string namePart;

	/// <summary>
	/// Cached by GetNamespace on first read and not refreshed from the dictionary afterwards.
	/// </summary>
	private FontFlags2? flags;

	/// <summary>
	/// Wraps an existing flow node, taking its container, depth and index, and throws
	/// ArgumentNullException when state is null.
	/// </summary>
	public FontDictionary(ITextRenderingState state, IFlowNode source)
		: base((INodeContainer)source, source.GetDepth(), source.GetIndex())
	{
		if (state == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844126492));
		}
		descriptorState = state;
	}

	/// <summary>
	/// Builds a new dictionary and stores seven entries: one fixed name, the given name, bounds,
	/// three numeric values and fontFlags.
	/// </summary>
	public FontDictionary(ITextRenderingState state, INamedValue name, FontFlags2 fontFlags, IItemList3 bounds, INumericValue firstValue, INumericValue secondValue, INumericValue thirdValue)
		: base((INodeContainer)state, state.GetStyle().AllocateNumber(), 0)
	{
		// Must run before any Dictionary() call, since Dictionary() reads back the object set here
		// through GetNext.
		SetNext(PdfObjectFactory.CreateDictionary((INodeContainer)state, null));
		Dictionary().Add(StringTable5.Lookup(-844737472), (PdfObject)PdfObjectFactory.CreateName(StringTable5.Lookup(-845038900)));
		Dictionary().Add(StringTable5.Lookup(-844877483), (PdfObject)name);
		Dictionary().Add(StringTable5.Lookup(-844877500), (PdfObject)bounds);
		Dictionary().Add(StringTable5.Lookup(-844877334), (PdfObject)firstValue);
		Dictionary().Add(StringTable5.Lookup(-845038857), (PdfObject)secondValue);
		Dictionary().Add(StringTable5.Lookup(-845038854), (PdfObject)thirdValue);
		// Stored as an int; GetNamespace reads it with GetInt and casts it back to FontFlags2.
		Dictionary().Add(StringTable5.Lookup(-845038964), (PdfObject)PdfObjectFactory.CreateNumber((int)fontFlags));
		descriptorState = state;
	}

	internal INamedNodeCollection Dictionary()
	{
		// Null when the next object is missing or is not a named collection.
		return GetNext() as INamedNodeCollection;
	}

	private PdfObject GetEntry(string key)
	{
		// Every raw value passes through UnwrapContainer before the As* conversion in the
		// accessors.
		return NodeWalker.UnwrapContainer(Dictionary().Get(key));
	}

	private bool HasEntry(string key)
	{
		// Lets accessors report an absent entry as null even when there is no dictionary at all.
		if (Dictionary() == null)
		{
			return false;
		}
		return Dictionary().Contains(key);
	}

	private void AddEntry(string key, PdfObject value)
	{
		Dictionary().Add(key, value);
	}

	public INamedValue GetFirstChild()
	{
		// Reads the entry the second constructor writes first, without a presence check.
		return GetEntry(StringTable5.Lookup(-844737472)).AsNamedValue();
	}

	public INamedValue GetLastChild()
	{
		if (!HasEntry(StringTable5.Lookup(-844877483)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844877483)).AsNamedValue();
	}

	public void AppendChild(INamedValue value)
	{
		// Writes the key that GetLastChild reads and ParseName uses; the cached nodeName is not
		// reset, so an earlier GetNodeName result stays.
		AddEntry(StringTable5.Lookup(-844877483), value);
	}

	public string GetNodeName()
	{
		// Parsed once; later changes to the name entry are not seen here.
		if (nodeName == null)
		{
			ParseName();
		}
		return nodeName;
	}

	public ITextRange GetOwnerDocument()
	{
		if (!HasEntry(StringTable5.Lookup(-844126487)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844126487)).AsTextRange();
	}

	public INamedValue GetPreviousSibling()
	{
		if (!HasEntry(StringTable5.Lookup(-844126472)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844126472)).AsNamedValue();
	}

	public INumericValue GetAttributes()
	{
		if (!HasEntry(StringTable5.Lookup(-844126570)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844126570)).AsNumber();
	}

	public FontFlags2 GetNamespace()
	{
		if (!flags.HasValue)
		{
			flags = (FontFlags2)GetEntry(StringTable5.Lookup(-845038964)).AsNumber().GetInt();
		}
		return flags.Value;
	}

	public IRectangleNode GetNodeValue()
	{
		if (!HasEntry(StringTable5.Lookup(-844877500)))
		{
			return null;
		}
		// Builds a new rectangle from the stored array on every call rather than returning the
		// stored object.
		return PdfObjectFactory.CreateRectangle(GetEntry(StringTable5.Lookup(-844877500)).AsArray());
	}

	public INumericValue GetValueEntry()
	{
		return GetEntry(StringTable5.Lookup(-844877334)).AsNumber();
	}

	public INumericValue GetChildNodes()
	{
		// For one particular descriptor name the entry is checked with HasEntry first, which also
		// returns false when there is no dictionary; for any other name the looked-up object
		// itself is tested for null.
		if (descriptorState.GetFontDescriptor().GetName() == StringTable5.Lookup(-844715627))
		{
			if (HasEntry(StringTable5.Lookup(-845038857)))
			{
				return GetEntry(StringTable5.Lookup(-845038857)).AsNumber();
			}
			return null;
		}
		PdfObject entry = GetEntry(StringTable5.Lookup(-845038857));
		if (entry == null)
		{
			return null;
		}
		return entry.AsNumber();
	}

	public INumericValue GetNamedItem()
	{
		if (descriptorState.GetFontDescriptor().GetName() == StringTable5.Lookup(-844715627))
		{
			if (HasEntry(StringTable5.Lookup(-845038854)))
			{
				return GetEntry(StringTable5.Lookup(-845038854)).AsNumber();
			}
			return null;
		}
		PdfObject entry = GetEntry(StringTable5.Lookup(-845038854));
		if (entry == null)
		{
			return null;
		}
		return entry.AsNumber();
	}

	public INumericValue GetItemAt()
	{
		if (!HasEntry(StringTable5.Lookup(-844126555)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844126555)).AsNumber();
	}

	public INumericValue GetLength()
	{
		if (!HasEntry(StringTable5.Lookup(-844778982)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844778982)).AsNumber();
	}

	public INumericValue GetEntries()
	{
		if (!HasEntry(StringTable5.Lookup(-844778950)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844778950)).AsNumber();
	}

	public INumericValue GetKeys()
	{
		// Same HasEntry check as GetChildNodes for that descriptor name; for other names the entry
		// is converted directly.
		if (descriptorState.GetFontDescriptor().GetName() == StringTable5.Lookup(-844715627))
		{
			if (HasEntry(StringTable5.Lookup(-845038960)))
			{
				return GetEntry(StringTable5.Lookup(-845038960)).AsNumber();
			}
			return null;
		}
		return GetEntry(StringTable5.Lookup(-845038960)).AsNumber();
	}

	public INumericValue GetValues()
	{
		if (!HasEntry(StringTable5.Lookup(-844126537)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844126537)).AsNumber();
	}

	public INumericValue GetItems()
	{
		if (!HasEntry(StringTable5.Lookup(-844126533)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844126533)).AsNumber();
	}

	public INumericValue GetTags()
	{
		if (!HasEntry(StringTable5.Lookup(-844126388)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844126388)).AsNumber();
	}

	public INumericValue GetFlags()
	{
		if (!HasEntry(StringTable5.Lookup(-844126371)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844126371)).AsNumber();
	}

	public Appearance GetRoot()
	{
		// Returns null when the key is absent or when its value unwraps to null.
		if (HasEntry(StringTable5.Lookup(-845038691)))
		{
			PdfObject entry = GetEntry(StringTable5.Lookup(-845038691));
			if (entry != null)
			{
				return entry.AsAppearance();
			}
		}
		return null;
	}

	public Appearance GetTarget()
	{
		if (HasEntry(StringTable5.Lookup(-845038940)))
		{
			PdfObject entry = GetEntry(StringTable5.Lookup(-845038940));
			if (entry != null)
			{
				return entry.AsAppearance();
			}
		}
		return null;
	}

	public Appearance GetSource()
	{
		if (HasEntry(StringTable5.Lookup(-844129363)))
		{
			PdfObject entry = GetEntry(StringTable5.Lookup(-844129363));
			if (entry != null)
			{
				return entry.AsAppearance();
			}
		}
		return null;
	}

	public EncodingSet GetParentDocument()
	{
		// Built only when the state is a CffFont and the entry exists; otherwise the field stays
		// null and the check runs again on the next call.
		if (encodingSet == null && descriptorState is CffFont && HasEntry(StringTable5.Lookup(-844126358)))
		{
			encodingSet = new EncodingSet((CffFont)descriptorState, GetEntry(StringTable5.Lookup(-844126358)).AsTextRange());
		}
		return encodingSet;
	}

	public void SetParentDocument(EncodingSet value)
	{
		encodingSet = value;
		// A null value clears only the cache and leaves the entry, so the next GetParentDocument
		// rebuilds the set from it; a non-null value is written with Set when the key exists and
		// Add otherwise.
		if (encodingSet != null)
		{
			if (HasEntry(StringTable5.Lookup(-844126358)))
			{
				Dictionary().Set(StringTable5.Lookup(-844126358), (PdfObject)encodingSet.ToPdfObject());
			}
			else
			{
				Dictionary().Add(StringTable5.Lookup(-844126358), (PdfObject)encodingSet.ToPdfObject());
			}
		}
	}

	public INamedNodeCollection GetBaseUri()
	{
		if (!HasEntry(StringTable5.Lookup(-844739692)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844739692)).AsNamedCollection();
	}

	public INamedValue GetPrefix()
	{
		if (!HasEntry(StringTable5.Lookup(-844126340)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844126340)).AsNamedValue();
	}

	public INamedNodeCollection GetNamespaceUri()
	{
		if (!HasEntry(StringTable5.Lookup(-844182177)))
		{
			return null;
		}
		return GetEntry(StringTable5.Lookup(-844182177)).AsNamedCollection();
	}

	public LinkAnnotation GetUserData()
	{
		// Built only for a CidFont state whose entry is present and non-null; otherwise the check
		// repeats on every call.
		if (linkAnnotation == null && descriptorState is CidFont && HasEntry(StringTable5.Lookup(-844127142)) && GetEntry(StringTable5.Lookup(-844127142)) != null)
		{
			linkAnnotation = new LinkAnnotation((CidFont)descriptorState, GetEntry(StringTable5.Lookup(-844127142)).AsAppearance());
		}
		return linkAnnotation;
	}

	public void SetUserData(LinkAnnotation value)
	{
		// Changes only the cache, not the dictionary; passing null makes the next GetUserData
		// rebuild from the entry.
		linkAnnotation = value;
	}

	public bool HasChildNodes()
	{
		// True when any of the three entries read by GetRoot, GetTarget and GetSource holds a
		// non-null value.
		return GetRoot() != null || GetTarget() != null || GetSource() != null;
	}

	private void ParseName()
	{
		// An absent name entry gives an empty string; SplitPath then replaces nodeName with its
		// first output and stores its second in namePart.
		nodeName = GetLastChild() != null ? GetLastChild().GetName() : string.Empty;
		ElementBase5.SplitPath(nodeName, out nodeName, out namePart);
	}
}
