/*
 * Holds a report section's settings and state. LoadFields reads label, value, extra, description
 * and revision from dvit. Commit writes Source to the node only when IsDirty is set, then resets
 * state. EmitEnd calls LoadBindings on the item. PageMap tracks 1-based page slots from a
 * SlotTable5 with one state byte each: 0 means free, 1 means the first slot of a range, and 2
 * means taken from the table or continuing a range.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class SectionItem : ReportElement
{
	private sealed class PageMap
	{
		private LayoutCalculator2[] slots;

		private byte[] states;

		/// <summary>
		/// Slots present in the table get their owner and state 2; the rest stay null with state 0.
		/// </summary>
		public PageMap(SlotTable5 table, int count)
		{
			slots = new LayoutCalculator2[count];
			states = new byte[count];
			for (int i = 0; i < count; i++)
			{
				if (table.HasSlot(i + 1))
				{
					slots[i] = table.GetSlotOwner(i + 1);
					states[i] = 2;
				}
				else
				{
					states[i] = 0;
				}
			}
		}

		/// <summary>
		/// Indexes are 1-based. An out-of-range index gives null here and -1 from GetSlotState
		/// instead of throwing.
		/// </summary>
		public LayoutCalculator2 GetSlot(int index)
		{
			if (index > 0 && index <= slots.Length)
			{
				return slots[index - 1];
			}
			return null;
		}

		public int GetSlotState(int index)
		{
			if (index > 0 && index <= slots.Length)
			{
				return states[index - 1];
			}
			return -1;
		}

		/// <summary>
		/// start must be 1 or more. A start past the end, or no free slot from there on, gives -1.
		/// </summary>
		public int FindFreeSlot(int start)
		{
			for (int i = start - 1; i < states.Length; i++)
			{
				if (states[i] == 0)
				{
					return i + 1;
				}
			}
			return -1;
		}

		/// <summary>
		/// Claims up to count slots from start and stops at the array's end. Taken slots are left
		/// alone and make the result false, but free ones in the range are still claimed. With 5
		/// slots, start 4 and count 3, only slots 4 and 5 are filled.
		/// </summary>
		public bool TrySetRange(LayoutCalculator2 owner, int start, int count)
		{
			bool result = true;
			int num = start - 1;
			for (int i = 0; num < slots.Length && i < count; num++, i++)
			{
				if (slots[num] == null)
				{
					slots[num] = owner;
					states[num] = (byte)((i != 0) ? 2 : 1);
				}
				else
				{
					result = false;
				}
			}
			return result;
		}
	}

	public object Label;

	public object Value;

	public int Mode;

	public Hashtable Properties;

	public Hashtable Attributes;

	public bool IsDirty;

	public TextRangeProperty Source;

	public bool IsHidden;

	public string Title;

	private PageMap pageMap;

	public string Description;

	public object Extra;

	public int Revision;

	private SlotTable5 pageSource;

	public bool IsLoaded;

	public int Index;

	public SectionItem(ReportElement parent, StringTable10 strings, string name)
		: base(parent, strings, name)
	{
		Revision = 0;
		IsLoaded = false;
		Index = 0;
		Mode = 0;
		IsDirty = false;
		IsHidden = false;
		pageSource = null;
		pageMap = null;
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public void SetProperties(Hashtable properties)
	{
		Properties = properties;
	}

	public void SetHidden(bool hidden)
	{
		IsHidden = hidden;
	}

	public void SetPageSource(SlotTable5 source)
	{
		pageSource = source;
	}

	public int GetSourceSpanLength()
	{
		return Source.GetSpanLength();
	}

	public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
	{
		Painter = node;
	}

	public object GetValue()
	{
		return Value;
	}

	public override string ElementName()
	{
		return StringDecoder2.GetString(1580666196);
	}

	public void LoadFields(LayoutNode6 node)
	{
		Extra = ReadSetting(StringDecoder2.GetString(1580580430));
		Label = ReadSetting(StringDecoder2.GetString(1580580456));
		Value = ReadSetting(StringDecoder2.GetString(1580580357));
		Description = dvit[StringDecoder2.GetString(1580718051)] as string;
		// A missing revision converts to 0. Description is null when its entry is absent or is not
		// a string.
		Revision = Convert.ToInt32(dvit[StringDecoder2.GetString(1580725828)]);
		IsLoaded = true;
	}

	/// <summary>
	/// Convert.ToInt32 turns a null provider into 0. Positive values come back as a boxed int, and
	/// zero or negative values give the fixed string at the end.
	/// </summary>
	private object ReadSetting(string key)
	{
		LabelProvider9 provider = dvit[key] as LabelProvider9;
		int num = Convert.ToInt32(provider);
		if (num > 0)
		{
			return num;
		}
		if (num == 6)
		{
			return StringDecoder2.GetString(1580580386);
		}
		return StringDecoder2.GetString(1580580555);
	}

	public void Commit(LayoutNode6 node)
	{
		if (IsDirty)
		{
			node.__n19b79936edc5abae628f5058((LayoutNode6)Source);
			IsDirty = false;
		}
		ResetState();
	}
}
