/*
 * Holds one positioned node in a tree: three offsets, index, label, name, visibility, a tag, a
 * font source and an optional Fraction component. Its position entries live either as pending text
 * or as a sorted list keyed by slot, and are parsed from that text on first access. Visiting wraps
 * the node's output in group enter and exit calls, and invalidation and reset reach the component
 * as well. Copying is split in two: AddChild copies the scalar fields and entries from the given
 * node, and OnChildAdded takes its font source and a copy of its component.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class PositionedItem : ScaledElement
{
	internal PositionedItem(ResourceRegistry4 registry, EmbeddedFontSource2 config, float offsetX, float offsetY, float offsetZ, string name)
		: base(registry, -1, NodeFlags2.None)
	{
		this.offsetX = 0f;
		this.offsetY = 0f;
		this.offsetZ = 0f;
		// The font source is checked before it is stored, so a closed source is caught at
		// construction.
		config.EnsureNotClosed();
		this.config = config;
		this.offsetX = offsetX;
		this.offsetY = offsetY;
		this.offsetZ = offsetZ;
		this.name = name;
	}

	/// <summary>
	/// Leaves font source, name, component and entries unset, with offsets at zero.
	/// </summary>
	internal PositionedItem(ResourceRegistry4 registry)
		: base(registry, -1, NodeFlags2.None)
	{
		this.offsetX = 0f;
		this.offsetY = 0f;
		this.offsetZ = 0f;
	}

	internal override void Accept(ContentVisitorBase visitor)
	{
		// Emission is bracketed by the group calls, so a visitor sees the component inside this
		// group.
		visitor.OnEnterGroup(this);
		this.OnEmit(visitor);
		visitor.OnExitGroup(this);
	}

	internal override void OnEmit(ContentVisitorBase visitor)
	{
		base.OnEmit(visitor);
		// Component output comes after the base content.
		bool flag = this.component != null;
		if (flag)
		{
			this.component.Visit(visitor);
		}
	}

	internal override void Invalidate(bool recursive = true)
	{
		bool flag = this.component != null;
		if (flag)
		{
			// The component is invalidated before the base node, using the same recursive flag.
			this.component.Invalidate(recursive);
		}
		base.Invalidate(recursive);
	}

	internal override ElementKind5 ComputeValue()
	{
		// Adds the Group flag to whatever kind the base reports.
		ElementKind5 kind = base.ComputeValue() | ElementKind5.Group;
		return kind;
	}

	public int GetIndex()
	{
		int result = this.index;
		return result;
	}

	public void SetIndex(int value)
	{
		this.index = value;
	}

	public void SetComponent(Fraction value)
	{
		ChangeTracker tracker = this.context3.contextHelper;
		// Goes through the change tracker with a decoded property name instead of assigning the
		// field directly.
		tracker.SetReference<Fraction>(this, ref this.component, StringDecoder2.DecodeString(1580238492), value);
	}

	public EmbeddedFontSource2 GetConfig()
	{
		// Both the node and its font source are checked on every read.
		this.EnsureValid();
		this.config.EnsureNotClosed();
		EmbeddedFontSource2 result = this.config;
		return result;
	}

	internal void SetConfig(EmbeddedFontSource2 value)
	{
		this.config = value;
	}

	public float GetOffsetX()
	{
		float result = this.offsetX;
		return result;
	}

	public void SetOffsetX(float value)
	{
		this.offsetX = value;
	}

	internal string GetLabel()
	{
		string result = this.label;
		return result;
	}

	internal void SetLabel(string value)
	{
		this.label = value;
	}

	public float GetOffsetY()
	{
		float result = this.offsetY;
		return result;
	}

	public void SetOffsetY(float value)
	{
		this.offsetY = value;
	}

	public float GetOffsetZ()
	{
		float result = this.offsetZ;
		return result;
	}

	public void SetOffsetZ(float value)
	{
		this.offsetZ = value;
	}

	public bool IsVisible()
	{
		bool result = this.visible;
		return result;
	}

	public void SetVisible(bool value)
	{
		this.visible = value;
	}

	public string GetName()
	{
		string result = this.name;
		return result;
	}

	public void SetName4(string value)
	{
		this.name = value;
	}

	internal string GetSerializedEntries()
	{
		string result = this.serializedEntries;
		return result;
	}

	internal SortedList<int, PositionSpec> GetEntries()
	{
		string text = this.serializedEntries;
		bool flag = text != null;
		if (flag)
		{
			// Pending text is parsed once and then dropped, so later reads use only the list; with
			// no text and no list an empty list is created and kept.
			this.ParseEntries(text);
			this.serializedEntries = null;
		}
		return this.entries ?? (this.entries = new SortedList<int, PositionSpec>());
	}

	internal void SetEntries(SortedList<int, PositionSpec> value)
	{
		this.entries = value;
	}

	internal void ParseEntries(string text)
	{
		if (this.entries == null)
		{
			this.entries = new SortedList<int, PositionSpec>();
		}
		// Text is split on ';' only when it contains the decoded marker string; empty pieces are
		// kept so slot numbers match their positions.
		string[] array = text.Contains(StringDecoder2.DecodeString(1580697006)) ? text.Split(';', StringSplitOptions.None) : new string[] { text };
		for (int i = 0; i < array.Length; i++)
		{
			PositionSpec spec = PositionSpec.Parse(array[i]);
			bool flag = spec != null;
			if (flag)
			{
				// The key is the piece's position, so a piece that parses to null leaves a gap, as
				// in pieces 0 and 2 valid giving keys 0 and 2. A key already in the list throws,
				// since SortedList.Add rejects duplicates.
				this.entries.Add(i, spec);
			}
		}
	}

	internal string SerializeEntries()
	{
		string text2;
		// Pending text is returned as-is without being parsed.
		if (this.serializedEntries != null)
		{
			string text = this.serializedEntries;
			text2 = text;
		}
		else
		{
			bool flag = this.entries == null || this.entries.Count == 0;
			if (flag)
			{
				text2 = string.Empty;
			}
			else
			{
				StringBuilder stringBuilder = new StringBuilder();
				// Keys are sorted ascending, so the last key is the highest slot.
				int num = this.entries.Keys[this.entries.Keys.Count - 1];
				// Each slot from 0 to the highest is written, with empty text for gaps and ';'
				// between slots; keys 0 and 2 give "A;;C", which parses back to the same keys.
				for (int i = 0; i <= num; i++)
				{
					PositionSpec spec;
					bool flag2 = this.entries.TryGetValue(i, out spec);
					if (flag2)
					{
						stringBuilder.Append(spec.BuildText());
					}
					bool flag3 = i < num;
					if (flag3)
					{
						stringBuilder.Append(';');
					}
				}
				text2 = stringBuilder.ToString();
			}
		}
		return text2;
	}

	public FontSimulation GetTag()
	{
		FontSimulation result = this.tag;
		return result;
	}

	public void SetTag(FontSimulation value)
	{
		this.tag = value;
	}

	public PositionedItem Clone()
	{
		// Instantiates a new node in this node's context with the first argument true and cast
		// back to this type.
		PositionedItem copy = (PositionedItem)base.Instantiate(true, this.context3, null, -1);
		return copy;
	}

	internal override void OnChildAdded(TreeNode4 child)
	{
		PositionedItem source = (PositionedItem)child;
		// The font source reference is shared, while the component is replaced by its Copy, or
		// null when the given node has none.
		this.SetConfig(source.GetConfig());
		this.SetComponent((source.component == null) ? null : source.component.Copy());
		base.OnChildAdded(child);
	}

	internal override void AddChild(TreeNode4 child)
	{
		PositionedItem source = (PositionedItem)child;
		this.index = source.index;
		this.offsetX = source.offsetX;
		this.label = source.label;
		this.offsetY = source.offsetY;
		this.offsetZ = source.offsetZ;
		this.visible = source.visible;
		// Pending text is copied as text; otherwise each entry is stored under the same key as its
		// Clone, in a new list.
		bool flag = source.serializedEntries != null;
		if (flag)
		{
			this.serializedEntries = source.serializedEntries;
		}
		else
		{
			bool flag2 = source.entries != null;
			if (flag2)
			{
				this.entries = new SortedList<int, PositionSpec>();
				foreach (KeyValuePair<int, PositionSpec> keyValuePair in source.entries)
				{
					this.entries.Add(keyValuePair.Key, keyValuePair.Value.Clone());
				}
			}
		}
		this.name = source.name;
		this.tag = source.tag;
		base.AddChild(child);
	}

	internal override void Reset()
	{
		bool flag = this.component != null;
		if (flag)
		{
			this.component.Clear();
		}
		// The list is emptied rather than set to null, and pending text is dropped so no later
		// read can parse it back in.
		this.serializedEntries = null;
		bool flag2 = this.entries != null;
		if (flag2)
		{
			this.entries.Clear();
		}
		// Closes the font source stream before the base reset runs.
		this.config.CloseStream();
		base.Reset();
	}

	private int index;

	private Fraction component;

	private EmbeddedFontSource2 config;

	private float offsetX;

	private string label;

	private float offsetY;

	private float offsetZ;

	private bool visible;

	private SortedList<int, PositionSpec> entries;

	/// <summary>
	/// Entries not yet parsed; while it is non-null, serialization returns it and the list is not
	/// read.
	/// </summary>
	private string serializedEntries;

	private string name;

	private FontSimulation tag;
}
