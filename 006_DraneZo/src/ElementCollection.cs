/*
 * Holds an ordered list of LayoutItem objects along with anchor, key, kind, label, context and
 * linked-model values that come from the constructors or from setters. Every path that adds an
 * item (the constructor, the indexer setter, SetItem and InsertRange) first calls Attach(this) on
 * it, while RemoveAt and SwapItems only change positions. The constructor keeps the caller's list
 * object itself, so later changes made through that list show up here, whereas GetItems returns a
 * copied array.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ElementCollection : IItemList
{
	private ItemCursor owner;

	private ScanCursor anchor;

	private string label;

	private ScanCursor altAnchor;

	private IResourceLoader context;

	private string key;

	private ElementKind6 kind;

	private Stepper linkedModel;

	/// <summary>
	/// Replaced by the caller's list in AttachItems during construction.
	/// </summary>
	private List<LayoutItem> items = new List<LayoutItem>();

	internal ElementCollection(List<LayoutItem> rectangles, ScanCursor size, string kind, ElementKind6 @event, IResourceLoader subType)
	{
		AttachItems(rectangles);
		anchor = size;
		context = subType;
		key = kind;
		this.kind = @event;
	}

	/// <summary>
	/// Passes innerKind on as the key, while the kind argument becomes the label and is paired with
	/// innerSize as the alternate anchor.
	/// </summary>
	internal ElementCollection(List<LayoutItem> rectangles, ScanCursor size, string kind, ScanCursor innerSize, string innerKind, ElementKind6 @event, IResourceLoader subType)
		: this(rectangles, size, innerKind, @event, subType)
	{
		SetLabelAndAltAnchor(kind, innerSize);
	}

	public LayoutItem GetItem(int index)
	{
		return items[index];
	}

	[SpecialName]
	public int GetCount()
	{
		return items.Count;
	}

	public LayoutItem this[int index]
	{
		get
		{
			return items[index];
		}
		set
		{
			SetItem(index, value);
		}
	}

	[SpecialName]
	public IEnumerable<LayoutItem> GetItems()
	{
		return items.ToArray();
	}

	public ScanCursor GetAnchor()
	{
		return anchor;
	}

	public void SetAnchor(ScanCursor value)
	{
		anchor = value;
	}

	public void SetLabelAndAltAnchor(string innerKind, ScanCursor innerSize)
	{
		label = innerKind;
		altAnchor = innerSize;
	}

	public ScanCursor GetAltAnchor()
	{
		return altAnchor;
	}

	public string GetLabel()
	{
		return label;
	}

	internal IResourceLoader GetContext()
	{
		return context;
	}

	public string GetKey()
	{
		return key;
	}

	public ElementKind6 GetKind()
	{
		return kind;
	}

	public ItemCursor GetOwner()
	{
		return owner;
	}

	public void SetOwner(ItemCursor value)
	{
		owner = value;
	}

	/// <summary>
	/// Reads through anchor, so anchor must be non-null when this is called.
	/// </summary>
	public int GetAnchorId()
	{
		return anchor.Id;
	}

	public TextDirection GetAnchorFrame()
	{
		return anchor.Direction;
	}

	public bool HasKey()
	{
		// Both conditions are needed: a key whose kind is None counts as no key.
		if (key == null)
		{
			return false;
		}
		return kind != ElementKind6.None;
	}

	internal Stepper GetLinkedModel()
	{
		return linkedModel;
	}

	internal void SetLinkedModel(Stepper value)
	{
		linkedModel = value;
	}

	private void AttachItems(List<LayoutItem> rects)
	{
		foreach (LayoutItem item in rects)
		{
			item.Attach(this);
		}
		items = rects;
	}

	public void SetItem(int index, LayoutItem value)
	{
		LayoutItem item = value;
		item.Attach(this);
		items[index] = value;
	}

	/// <summary>
	/// newItems is enumerated once, so the attached items are the ones inserted.
	/// </summary>
	public void InsertRange(int index, IEnumerable<LayoutItem> newItems)
	{
		List<LayoutItem> itemList = new List<LayoutItem>(newItems);
		foreach (LayoutItem item in itemList)
		{
			item.Attach(this);
		}
		// index must lie in 0..Count, because List.InsertRange throws otherwise, and by then the
		// items have already been attached.
		items.InsertRange(index, itemList);
	}

	public void RemoveAt(int index)
	{
		items.RemoveAt(index);
	}

	internal void SwapItems(int i1, int i2)
	{
		LayoutItem value = items[i1];
		items[i1] = items[i2];
		items[i2] = value;
	}
}
