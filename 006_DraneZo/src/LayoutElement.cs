/*
 * Builds an IndexedNode from an element's width, height, margins and up to five named child
 * entries. Children are added by key through AddEntry before Flush2 runs. Flush2 first copies
 * flags, stored values, depth and width out of the children, then builds the background, off, on
 * and bounds shapes, since those later calls take the copied values. GetResult returns null until
 * Flush2 has run.
 */
using System;
using System.Collections;

internal sealed class LayoutElement : ReportElement
{
	private Hashtable entries;

	public int onStoredValue;

	public bool onFlagSet;

	public int offStoredValue;

	public bool hasFill;

	public int descriptorWidth;

	public ChildHost host;

	private IndexedNode result;

	public int boundsDepth;

	public LayoutElement(ReportElement parent, StringTable10 attributeTable, string name)
		: base(parent, attributeTable, name)
	{
		hasFill = false;
		onFlagSet = false;
		// The parent must be a ChildHost or the cast throws; the element registers itself only
		// when a label attribute is present.
		host = (ChildHost)parent;
		label = attributes.Lookup(StringDecoder2.GetString(1580716034));
		if (label != null)
		{
			host.Register(this);
		}
		entries = new Hashtable();
	}

	public void AddEntry(NamedObject element)
	{
		// Hashtable.Add throws on a duplicate key, so each child key may be added once.
		entries.Add(element.GetKey(), element);
	}

	public IndexedNode GetResult()
	{
		return result;
	}

	public override void EmitEnd()
	{
		// Bindings are loaded only while some attributes remain unapplied.
		if (attributes.Count != appliedAttributes.Count)
		{
			LoadBindings(this);
		}
	}

	public string GetLabel()
	{
		return label;
	}

	public override string ElementName()
	{
		return StringDecoder2.GetString(1580716155);
	}

	public override void SetPainter(LayoutNode6 painter)
	{
		Painter = painter;
	}

	public override void Flush2()
	{
		// Convert.ToInt32 turns a missing attribute, which reads as null, into 0.
		int width = Convert.ToInt32(attributes[StringDecoder2.GetString(1580671448)]);
		int height = Convert.ToInt32(attributes[StringDecoder2.GetString(1580671467)]);
		LayoutMetrics6 margins = base.ReadMargins();
		int left = margins.Right;
		// Every shape below receives the same left, top, inner width and inner height derived here
		// from the margins.
		int top = height - margins.Spacing;
		int innerWidth = width - margins.Right - margins.Bottom;
		int innerHeight = height - margins.Spacing - margins.Top;
		result = new IndexedNode(width, height);
		NamedObject background = GetEntry(StringDecoder2.GetString(1580716514));
		DelimitedNode offNode = (DelimitedNode)(object)GetEntry(StringDecoder2.GetString(1580674625));
		ToggleNode onNode = (ToggleNode)(object)GetEntry(StringDecoder2.GetString(1580716898));
		BoundsFactory boundsFactory = (BoundsFactory)(object)GetEntry(StringDecoder2.GetString(1580718625));
		LayoutDescriptor descriptor = (LayoutDescriptor)(object)GetEntry(StringDecoder2.GetString(1580668665));
		// A field keeps its earlier value when its entry is absent, and the casts above throw if
		// an entry has another type.
		if (offNode != null)
		{
			hasFill = offNode.IsFlagSet();
			offStoredValue = offNode.GetStoredInt();
		}
		if (onNode != null)
		{
			onFlagSet = onNode.IsFlagSet();
			onStoredValue = onNode.GetStoredInt();
		}
		if (boundsFactory != null)
		{
			boundsDepth = boundsFactory.GetDepth();
		}
		if (descriptor != null)
		{
			descriptorWidth = descriptor.GetWidth();
		}
		if (background != null)
		{
			result.SetBackground((LayoutState)background.CreateShape(left, top, innerWidth, innerHeight));
		}
		if (offNode != null)
		{
			result.SetOffState(offNode.CreateNodeWithOffset(left, top, innerWidth, innerHeight, boundsDepth, descriptorWidth));
		}
		if (onNode != null)
		{
			result.SetOnState(onNode.CreateNodeWithOffset(left, top, innerWidth, innerHeight, boundsDepth, descriptorWidth));
		}
		if (boundsFactory != null)
		{
			result.SetBounds(boundsFactory.CreateBounds(left, top, innerWidth, innerHeight, hasFill, onFlagSet, offStoredValue, onStoredValue));
		}
		if (descriptor != null)
		{
			result.SetFullBounds(descriptor.CreateBoundsFull(left, top, innerWidth, innerHeight, hasFill, onFlagSet, offStoredValue, onStoredValue));
		}
	}

	public NamedObject GetEntry(string value)
	{
		// Returns null for a key that was never added.
		return (NamedObject)entries[value];
	}

	public Hashtable GetEntries()
	{
		return entries;
	}

	public bool ContainsName(string nameExp)
	{
		// Matches on GetName, not on the hashtable key, by scanning every entry.
		foreach (NamedObject current in entries.Values)
		{
			if (string.Equals(current.GetName(), nameExp))
			{
				return true;
			}
		}
		return false;
	}
}
