/// <summary>
/// Wraps one page node and gives typed access to the entries in its dictionary. It reads the page's
/// own keys first and, for some keys, falls back through FindInherited to ancestor dictionaries.
/// The box rectangles, resources and page-tree object are cached in fields on first read; SetBox
/// edits those caches and ClearCache drops most of them. The box getters chain their defaults:
/// TrimBox falls back to MediaBox; BleedBox, ArtBox and CropBox fall back to TrimBox; and MediaBox,
/// when neither the page nor an ancestor has one, writes an A4 size into the page.
/// SyncCachedEntries copies derived or inherited values back into the page dictionary.
/// </summary>
internal sealed class PageBoxes : PageBoxBase
{
	/// <summary>
	/// The page node. GetPageDictionary treats its value as the page dictionary, and its parent
	/// chain is walked for inherited entries.
	/// </summary>
	private readonly IElementNode node;

	/// <summary>
	/// Cached box wrapper. Null means not yet read or cleared, so the matching getter looks it up
	/// again on the next call.
	/// </summary>
	private IAxisRange cropBox;

	private IAxisRange bleedBox;

	private IAxisRange trimBox;

	/// <summary>
	/// Cached only once the key is found. ClearCache does not reset it.
	/// </summary>
	private ITimestamped resources;

	private IAxisRange mediaBox;

	/// <summary>
	/// Cached by PageTree. It is reset by ClearCache, and by SyncCachedEntries after that method
	/// copies an inherited value into the page.
	/// </summary>
	private IDocumentNodeMap pageTree;

	private IAxisRange artBox;

	public PageBoxes(IElementNode pageNode)
	{
		if (pageNode == null)
		{
			throw new System.ArgumentNullException(StringDecoder2.GetString(1581182448));
		}
		// Only a node whose IsEmpty returns true is accepted; any other node throws
		// ArgumentException before the field is set.
		if (!pageNode.IsEmpty())
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1581182341));
		}
		node = pageNode;
	}

	private INamedValueMap GetPageDictionary()
	{
		// The cast is unchecked, so a node whose value is not an INamedValueMap fails with
		// InvalidCastException on first access.
		return (INamedValueMap)node.GetValue();
	}

	private IStreamObject FindInherited(string key)
	{
		INamedValueMap dictionary = null;
		// Starts at the parent, not the page itself. It stops climbing at the first ancestor whose
		// value reports HasFme, or at the root.
		for (IElementNode current = node.GetParent(); current != null && !current.GetValue().HasFme(); current = current.GetParent())
		{
			INamedValueMap parentDictionary = current.GetValue() as INamedValueMap;
			dictionary = parentDictionary;
			// The first ancestor holding the key wins, so a nearer value hides one further up.
			if (dictionary.ContainsKey(key))
			{
				return dictionary.GetChild(key);
			}
			// After a node without the key, the search ends with null if that node and its parent
			// return the same owner. Climbing continues only while each node's owner differs from
			// its parent's.
			if (current.GetParent() != null && current.GetOwner() == current.GetParent().GetOwner())
			{
				return null;
			}
		}
		return null;
	}

	private IStreamObject GetEntry(string key)
	{
		// Reads only the page's own dictionary. The child is passed through
		// NodeTraversal2.GetOwnerOrSelf before the caller sees it.
		return NodeTraversal2.GetOwnerOrSelf(GetPageDictionary().GetChild(key));
	}

	private bool HasEntry(string key)
	{
		// Checks the page's own keys only; inherited values need FindInherited.
		return GetPageDictionary().ContainsKey(key);
	}

	public void SetBox(DocumentContext context, string boxName, DraneZo.Rectangle rectangle, bool reset)
	{
		// Each branch compares boxName with one decoded key. When reset is true the cached wrapper
		// is dropped, so UpdateBox builds a new one instead of overwriting the existing items.
		if (boxName == StringDecoder2.GetString(1580232172))
		{
			if (reset)
			{
				artBox = null;
			}
			UpdateBox(ref artBox, context, rectangle);
		}
		else if (boxName == StringDecoder2.GetString(1580232162))
		{
			if (reset)
			{
				cropBox = null;
			}
			UpdateBox(ref cropBox, context, rectangle);
		}
		else if (boxName == StringDecoder2.GetString(1580232159))
		{
			if (reset)
			{
				bleedBox = null;
			}
			UpdateBox(ref bleedBox, context, rectangle);
		}
		else if (boxName == StringDecoder2.GetString(1580231701))
		{
			if (reset)
			{
				trimBox = null;
			}
			UpdateBox(ref trimBox, context, rectangle);
		}
		else if (boxName == StringDecoder2.GetString(1580231684))
		{
			if (reset)
			{
				mediaBox = null;
			}
			UpdateBox(ref mediaBox, context, rectangle);
		}
		else
		{
			// A name that matches none of the five keys throws PdfException, with the name in the
			// message.
			throw new DraneZo.PdfException(string.Format(StringDecoder2.GetString(1581182392), boxName, StringDecoder2.GetString(1580696750)));
		}
	}

	private void UpdateBox(ref IAxisRange box, DocumentContext context, DraneZo.Rectangle rectangle)
	{
		// An existing wrapper has items 0 to 3 overwritten in place, so holders of the same object
		// see the change. For example, LLX 10, LLY 20, URX 110, URY 220 gives items 10, 20, 110,
		// 220.
		if (box != null)
		{
			box.GetItems()[0] = new NumericValue4(rectangle.LLX);
			box.GetItems()[1] = new NumericValue4(rectangle.LLY);
			box.GetItems()[2] = new NumericValue4(rectangle.URX);
			box.GetItems()[3] = new NumericValue4(rectangle.URY);
		}
		else
		{
			// With no wrapper yet, a new one is built from the four coordinates in the same order.
			box = PdfObjectFactory.CreateRectangleFromCoordinates(context, rectangle.LLX, rectangle.LLY, rectangle.URX, rectangle.URY);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ITimestamped Resources()
	{
		// A missing key leaves the field null, so each later call checks the dictionary again.
		if (resources == null && HasEntry(StringDecoder2.GetString(1580232118)))
		{
			resources = PdfObjectFactory.CreateStringTimestamp(GetEntry(StringDecoder2.GetString(1580232118)).GetEpg());
		}
		return resources;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IDocumentNodeMap PageTree()
	{
		if (pageTree != null)
		{
			return pageTree;
		}
		INamedValueMap dictionary = null;
		// The own entry is used only when GetEntry returns non-null; otherwise the nearest
		// ancestor's value is tried.
		if (HasEntry(StringDecoder2.GetString(1580206073)) && GetEntry(StringDecoder2.GetString(1580206073)) != null)
		{
			dictionary = GetEntry(StringDecoder2.GetString(1580206073)).GetDictionary();
		}
		else
		{
			IStreamObject inherited = FindInherited(StringDecoder2.GetString(1580206073));
			if (inherited != null)
			{
				dictionary = inherited.GetDictionary();
			}
		}
		if (dictionary != null)
		{
			// Wraps the found dictionary without writing anything to the page.
			pageTree = PdfObjectFactory.CreateGraphicsState(dictionary);
		}
		else
		{
			// With no value anywhere, the node serves as the context for a fresh dictionary. That
			// dictionary is styled from the node and stored in the page under the key, so later
			// reads find it as an own entry.
			DocumentContext context = node;
			pageTree = PdfObjectFactory.CreateGraphicsState(PdfObjectFactory.CreateStreamDictionary(context, default(bool?)));
			pageTree.SetStyle(node);
			GetPageDictionary().SetChild(StringDecoder2.GetString(1580206073), (IStreamObject)pageTree);
		}
		return pageTree;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IAxisRange MediaBox()
	{
		if (mediaBox == null)
		{
			if (HasEntry(StringDecoder2.GetString(1580231684)))
			{
				// The own entry counts only if GetSdl yields an array; otherwise the inherited
				// value is tried next.
				IMutableNodeList box = GetEntry(StringDecoder2.GetString(1580231684)).GetSdl();
				if (box != null)
				{
					mediaBox = PdfObjectFactory.CreateRectangle(box);
				}
			}
			if (mediaBox == null)
			{
				IStreamObject inherited = FindInherited(StringDecoder2.GetString(1580231684));
				if (inherited != null)
				{
					mediaBox = PdfObjectFactory.CreateRectangle(inherited.GetSdl());
				}
			}
			if (mediaBox == null)
			{
				// As a last resort, SetMediaBoxSize writes an A4-sized array into the page
				// dictionary and fills mediaBox, so merely reading the box can change the page.
				SetMediaBoxSize(PageSize2.A4);
			}
		}
		return mediaBox;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IAxisRange TrimBox()
	{
		// An own entry whose GetSdl is null falls to the else branch and the inherited lookup,
		// just as a missing key does.
		if (trimBox == null && HasEntry(StringDecoder2.GetString(1580231701)) && GetEntry(StringDecoder2.GetString(1580231701)).GetSdl() != null)
		{
			trimBox = PdfObjectFactory.CreateRectangle(GetEntry(StringDecoder2.GetString(1580231701)).GetSdl());
		}
		else if (trimBox == null)
		{
			IStreamObject inherited = FindInherited(StringDecoder2.GetString(1580231701));
			if (inherited != null)
			{
				trimBox = PdfObjectFactory.CreateRectangle(inherited.GetSdl());
			}
		}
		if (trimBox != null)
		{
			return trimBox;
		}
		// The MediaBox result is not stored in trimBox, so every call without a trim value repeats
		// the lookups.
		return MediaBox();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IAxisRange BleedBox()
	{
		// Unlike TrimBox, only the page's own entry is consulted, with no inherited lookup. A
		// missing value falls back to TrimBox and from there possibly to MediaBox.
		if (bleedBox == null && HasEntry(StringDecoder2.GetString(1580232159)))
		{
			bleedBox = PdfObjectFactory.CreateRectangle(GetEntry(StringDecoder2.GetString(1580232159)).GetSdl());
		}
		if (bleedBox != null)
		{
			return bleedBox;
		}
		return TrimBox();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IAxisRange ArtBox()
	{
		// Same own-entry-only pattern as BleedBox, including the TrimBox fallback.
		if (artBox == null && HasEntry(StringDecoder2.GetString(1580232172)))
		{
			artBox = PdfObjectFactory.CreateRectangle(GetEntry(StringDecoder2.GetString(1580232172)).GetSdl());
		}
		if (artBox != null)
		{
			return artBox;
		}
		return TrimBox();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IAxisRange CropBox()
	{
		if (cropBox == null && HasEntry(StringDecoder2.GetString(1580232162)))
		{
			cropBox = PdfObjectFactory.CreateRectangle(GetEntry(StringDecoder2.GetString(1580232162)).GetSdl());
		}
		if (cropBox != null)
		{
			return cropBox;
		}
		return TrimBox();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValueMap InfoDictionary()
	{
		// Like the plain getters that follow, this reads only the page's own key, returns null
		// when the key is absent and caches nothing.
		if (HasEntry(StringDecoder2.GetString(1581182059)))
		{
			return GetEntry(StringDecoder2.GetString(1581182059)).GetDictionary();
		}
		return null;
	}

	internal IStreamObject GetContentsEntry()
	{
		// Returns the raw indexer value, without the GetOwnerOrSelf step that Contents applies.
		return GetPageDictionary()[StringDecoder2.GetString(1580249440)];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject Contents()
	{
		if (HasEntry(StringDecoder2.GetString(1580249440)))
		{
			return GetEntry(StringDecoder2.GetString(1580249440));
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue InheritedNumber()
	{
		// Checks the own entry first, then the nearest ancestor's. SyncCachedEntries uses this to
		// copy an inherited value into the page.
		if (HasEntry(StringDecoder2.GetString(1580231723)))
		{
			return GetEntry(StringDecoder2.GetString(1580231723)).GetSm();
		}
		IStreamObject inherited = FindInherited(StringDecoder2.GetString(1580231723));
		if (inherited != null)
		{
			return inherited.GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValueMap GroupDictionary()
	{
		if (HasEntry(StringDecoder2.GetString(1581210437)))
		{
			return GetEntry(StringDecoder2.GetString(1581210437)).GetDictionary();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public PdfStream ContentStream()
	{
		if (HasEntry(StringDecoder2.GetString(1580232177)))
		{
			return GetEntry(StringDecoder2.GetString(1580232177)).GetAbma();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMutableNodeList ResourceArray()
	{
		if (HasEntry(StringDecoder2.GetString(1580727562)))
		{
			return GetEntry(StringDecoder2.GetString(1580727562)).GetSdl();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue NameValue()
	{
		if (HasEntry(StringDecoder2.GetString(1580232069)))
		{
			return GetEntry(StringDecoder2.GetString(1580232069)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IResourceCollection Metadata()
	{
		if (HasEntry(StringDecoder2.GetString(1580232095)))
		{
			return new FormFieldDictionary(GetEntry(StringDecoder2.GetString(1580232095)).GetDictionary());
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void Metadata(IResourceCollection metadata)
	{
		// An existing entry that HasWav is updated through GetWav, keeping the same entry object;
		// otherwise the metadata is added as a new child.
		if (HasEntry(StringDecoder2.GetString(1580232095)) && GetEntry(StringDecoder2.GetString(1580232095)).HasWav())
		{
			GetEntry(StringDecoder2.GetString(1580232095)).GetWav().Value(metadata);
		}
		else
		{
			GetPageDictionary().AddChild(StringDecoder2.GetString(1580232095), (IStreamObject)metadata);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMutableNodeList AnnotationsArray()
	{
		if (HasEntry(StringDecoder2.GetString(1580232083)))
		{
			IStreamObject annotations = GetEntry(StringDecoder2.GetString(1580232083));
			// The key may be present with a value that GetEntry resolves to null; that case also
			// returns null.
			if (annotations != null)
			{
				return annotations.GetSdl();
			}
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void AnnotationsArray(IMutableNodeList annotations)
	{
		GetPageDictionary().SetChild(StringDecoder2.GetString(1580232083), (IStreamObject)annotations);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValueMap ExtGStateDictionary()
	{
		if (HasEntry(StringDecoder2.GetString(1580446593)))
		{
			return GetEntry(StringDecoder2.GetString(1580446593)).GetDictionary();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public PdfStream RawContentStream()
	{
		if (HasEntry(StringDecoder2.GetString(1581192042)))
		{
			return GetEntry(StringDecoder2.GetString(1581192042)).GetAbma();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValueMap ProcSetDictionary()
	{
		if (HasEntry(StringDecoder2.GetString(1580232102)))
		{
			return GetEntry(StringDecoder2.GetString(1580232102)).GetDictionary();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue ColorSpaceName()
	{
		if (HasEntry(StringDecoder2.GetString(1580231747)))
		{
			return GetEntry(StringDecoder2.GetString(1580231747)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ITextCursor FontResource()
	{
		if (HasEntry(StringDecoder2.GetString(1580231791)))
		{
			return GetEntry(StringDecoder2.GetString(1580231791)).GetEpg();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue XObjectName()
	{
		if (HasEntry(StringDecoder2.GetString(1580231782)))
		{
			return GetEntry(StringDecoder2.GetString(1580231782)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValueMap ShadingDictionary()
	{
		if (HasEntry(StringDecoder2.GetString(1580231801)))
		{
			return GetEntry(StringDecoder2.GetString(1580231801)).GetDictionary();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValue Action()
	{
		if (HasEntry(StringDecoder2.GetString(1581182068)))
		{
			return GetEntry(StringDecoder2.GetString(1581182068)).GetYuv();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void Action(INamedValue action)
	{
		INamedValue value = action;
		// Null removes the key; any other value is added under it.
		if (value == null)
		{
			GetPageDictionary().RemoveChild(StringDecoder2.GetString(1581182068));
		}
		else
		{
			GetPageDictionary().AddChild(StringDecoder2.GetString(1581182068), (IStreamObject)action);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValue ActionReference()
	{
		if (HasEntry(StringDecoder2.GetString(1581181961)))
		{
			return GetEntry(StringDecoder2.GetString(1581181961)).GetYuv();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValueMap PatternDictionary()
	{
		if (HasEntry(StringDecoder2.GetString(1581181970)))
		{
			return GetEntry(StringDecoder2.GetString(1581181970)).GetDictionary();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue PatternName()
	{
		if (HasEntry(StringDecoder2.GetString(1581181986)))
		{
			return GetEntry(StringDecoder2.GetString(1581181986)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMutableNodeList PatternArray()
	{
		if (HasEntry(StringDecoder2.GetString(1581182003)))
		{
			return GetEntry(StringDecoder2.GetString(1581182003)).GetSdl();
		}
		return null;
	}

	/// <summary>
	/// Creates the entry when none exists. For an array it passes Count - 1 (at least 0); for a
	/// single value it passes index 0.
	/// </summary>
	public void AddContentsEntry(IChannelState entry)
	{
		if (Contents() == null)
		{
			GetPageDictionary().SetChild(StringDecoder2.GetString(1580249440), (IStreamObject)entry);
		}
		else if (Contents().HasSdl())
		{
			// For example, a three-element array passes index 2, and an empty array passes Max(0,
			// -1) = 0.
			InsertContentsEntry(System.Math.Max(0, Contents().GetSdl().GetCount() - 1), entry);
		}
		else
		{
			InsertContentsEntry(0, entry);
		}
	}

	public void InsertContentsEntry(int index, IChannelState entry)
	{
		// Only negative indexes are rejected. A contents entry must already exist, which
		// AddContentsEntry ensures before calling.
		if (index < 0)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1581182154));
		}
		IStreamObject contents = Contents();
		if (contents.HasSdl())
		{
			IMutableNodeList list = contents.GetSdl();
			// In the array case the index only decides whether the element at that position is
			// registered with the page's context. The new entry is then appended at the end with
			// Add, whatever the index.
			if (index < list.GetCount())
			{
				IChannelState replaced = list[index].GetWav();
				GetPageDictionary().GetContext().Register(replaced);
			}
			list.Add((IStreamObject)entry);
		}
		else if (index == 0)
		{
			// For a single value at index 0, the existing value is registered with the context.
			// The key then receives a new two-element array holding the old value followed by the
			// new one.
			IChannelState existing = GetPageDictionary().GetChild(StringDecoder2.GetString(1580249440)).GetWav();
			GetPageDictionary().GetContext().Register(existing);
			IMutableNodeList list = PdfObjectFactory.CreateArray((DocumentContext)GetPageDictionary());
			list.Add((IStreamObject)existing);
			list.Add((IStreamObject)entry);
			GetPageDictionary().AddChild(StringDecoder2.GetString(1580249440), (IStreamObject)list);
		}
		else
		{
			// Any other index builds the same two-element array but skips registering the existing
			// value.
			IChannelState existing = GetPageDictionary().GetChild(StringDecoder2.GetString(1580249440)).GetWav();
			IMutableNodeList list = PdfObjectFactory.CreateArray((DocumentContext)GetPageDictionary());
			list.Add((IStreamObject)existing);
			list.Add((IStreamObject)entry);
			GetPageDictionary().AddChild(StringDecoder2.GetString(1580249440), (IStreamObject)list);
		}
	}

	public void SetMediaBoxSize(double width, double height)
	{
		// Builds [0, 0, width, height] with integer zeros and real sizes; for example, width 200
		// and height 100 give 0 0 200 100.
		IMutableNodeList box = PdfObjectFactory.CreateArray((DocumentContext)GetPageDictionary());
		box.AddRange(new IStreamObject[] { PdfObjectFactory.CreateNumber(0), PdfObjectFactory.CreateNumber(0), PdfObjectFactory.CreateRealNumber(width), PdfObjectFactory.CreateRealNumber(height) });
		IStreamObject current = GetPageDictionary().GetChild(StringDecoder2.GetString(1580231684));
		// A missing entry, or one without HasWav, gets the array added directly; otherwise the
		// array is set through GetWav, keeping the existing entry object.
		if (current == null || !current.HasWav())
		{
			GetPageDictionary().AddChild(StringDecoder2.GetString(1580231684), (IStreamObject)box);
		}
		else
		{
			current.GetWav().Value(box);
		}
		// The cache is refreshed from the same array, so MediaBox returns the new size without
		// another lookup.
		mediaBox = PdfObjectFactory.CreateRectangle(box);
	}

	public void SetMediaBoxSize(PageSize2 pageSize)
	{
		double width = default(double);
		double height = default(double);
		// The zero defaults are overwritten by GetPaperDimensions through its out parameters.
		PdfUtility.GetPaperDimensions(pageSize, out width, out height);
		SetMediaBoxSize(width, height);
	}

	public void SyncCachedEntries()
	{
		// PageTree may already have stored a new dictionary in the page; if so, the check below
		// finds the key and skips the copy.
		IDocumentNodeMap tree = PageTree();
		if (!GetPageDictionary().ContainsKey(StringDecoder2.GetString(1580206073)))
		{
			// Otherwise the value came from an ancestor. A materialized copy is written to the
			// page and the cache is dropped, so the next PageTree reads the page's own entry.
			GetPageDictionary().SetChild(StringDecoder2.GetString(1580206073), tree.Materialize());
			pageTree = null;
		}
		// MediaBox may likewise have written an A4 default, so only an inherited box reaches the
		// copy below.
		IAxisRange media = MediaBox();
		if (!GetPageDictionary().ContainsKey(StringDecoder2.GetString(1580231684)))
		{
			GetPageDictionary().SetChild(StringDecoder2.GetString(1580231684), media.Materialize());
			mediaBox = null;
		}
		// Without its own value, TrimBox returns the cached MediaBox object. The reference
		// comparison then skips writing a trim entry that would only repeat the media box.
		if (!GetPageDictionary().ContainsKey(StringDecoder2.GetString(1580231701)) && TrimBox() != null && TrimBox() != MediaBox())
		{
			GetPageDictionary().SetChild(StringDecoder2.GetString(1580231701), TrimBox().Materialize());
			trimBox = null;
		}
		INumericValue number = InheritedNumber();
		// The number is copied only when it came from an ancestor; there is no cache field to
		// reset.
		if (!GetPageDictionary().ContainsKey(StringDecoder2.GetString(1580231723)) && number != null)
		{
			GetPageDictionary().SetChild(StringDecoder2.GetString(1580231723), number.Materialize());
		}
	}

	internal IStreamObject FindOwner(string key)
	{
		// Unlike FindInherited, this starts at the page itself and has no HasFme or owner stop. It
		// returns the node holding the key rather than the value.
		for (IElementNode current = node; current != null; current = current.GetParent())
		{
			if ((current.GetValue() as INamedValueMap).ContainsKey(key))
			{
				return current;
			}
		}
		return null;
	}

	public void ClearCache()
	{
		// artBox and resources are not reset here and keep their cached values.
		pageTree = null;
		trimBox = null;
		cropBox = null;
		bleedBox = null;
		mediaBox = null;
	}
}
