/*
 * Keeps a workbook's list of cell styles, where a style's position is its index and its chyb value
 * is treated as the index of a parent entry. The first 16 entries are never nulled or removed by
 * the trimming methods, and slot 15 is the fallback style. GetOrAddStyle and its relatives scan
 * from the end for an equal entry, remember the lowest empty slot they pass, and hand any new
 * entry to StoreStyle. RemoveUnusedStyles and CompactStyles use MarkUsedStyles to find entries no
 * column, row or cell refers to and set them to null. RemapStyleIndices closes those gaps and
 * returns an old-to-new index map.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Cells;

/// <summary>
/// Entries may be null; every scan below checks for null slots before it reads an entry.
/// </summary>
internal sealed class StyleCollection2 : CollectionBase<Style>, StyleTable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private WorksheetCollection worksheets;

	/// <summary>
	/// Stays true until StoreStyle's automatic compaction has run once. OnClearComplete sets it
	/// back to true, so compaction runs at most once per fill of the list.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool canCompact = true;

	internal StyleCollection2(WorksheetCollection c)
	{
		this.worksheets = c;
	}

	[SpecialName]
	public int StyleCount()
	{
		return base.Count;
	}

	[SpecialName]
	public bool IsExpandable()
	{
		return true;
	}

	/// <summary>
	/// Any index outside the list falls back to slot 15 rather than throwing.
	/// </summary>
	public Style GetStyle(int c)
	{
		if (c > -1 && c < base.InnerList.Count)
		{
			return base.InnerList[c];
		}
		return base.InnerList[15];
	}

	/// <summary>
	/// Searches from the end, so if two entries share a name, the one with the higher index wins. A
	/// null or empty name returns null.
	/// </summary>
	public Style GetStyle(string c)
	{
		if (c == null || c == string.Empty)
		{
			return null;
		}
		for (int num = base.InnerList.Count - 1; num > -1; num--)
		{
			if (base.InnerList[num] != null && base.InnerList[num].Name == c)
			{
				return base.InnerList[num];
			}
		}
		return null;
	}

	public int IndexOfName(string c)
	{
		for (int num = base.InnerList.Count - 1; num > -1; num--)
		{
			if (base.InnerList[num] != null && base.InnerList[num].Name == c)
			{
				return num;
			}
		}
		return -1;
	}

	/// <summary>
	/// Matches on the chxy value, not on the list position.
	/// </summary>
	public int IndexOfXf(int c)
	{
		for (int num = base.InnerList.Count - 1; num > -1; num--)
		{
			if (base.InnerList[num] != null && base.InnerList[num].chxy == c)
			{
				return num;
			}
		}
		return -1;
	}

	/// <summary>
	/// Writes straight into the slot with no bounds or parent checks.
	/// </summary>
	public void SetStyle(int c, Style e)
	{
		base.InnerList[c] = e;
	}

	public int GetOrAddStyle(Style c)
	{
		return GetOrAddStyle(c, null);
	}

	/// <summary>
	/// Returns the index of an entry equal to c, adding one if needed. There are three cases: c has
	/// a parent index, c is unnamed with no parent, or c is named with no parent. A parent index of
	/// 0 or 4095 counts as no parent.
	/// </summary>
	public int GetOrAddStyle(Style c, CopyOptions e)
	{
		int num = -1;
		if (c.chyb > 0 && c.chyb != 4095)
		{
			// Same workbook: the parent index is already valid here. Only entries above both the
			// parent and slot 15 can be its children, so the search stops there.
			if (c.chyv() == worksheets)
			{
				int num2 = c.chyb;
				int num3 = Math.Max(15, num2);
				for (int num4 = base.InnerList.Count - 1; num4 > num3; num4--)
				{
					if (base.InnerList[num4] == null)
					{
						// Scanning downward, the last null seen is the lowest free slot above the
						// bound, and that slot is reused.
						num = num4;
						continue;
					}
					Style style = base.InnerList[num4];
					if (c == style || num2 == style.chyb && c.chza(style))
					{
						return num4;
					}
				}
				Style style2 = new Style(worksheets);
				style2.chyq(c, e);
				style2.chyq(true);
				style2.chyb = num2;
				return StoreStyle(style2, num);
			}
			// The style comes from another workbook, so its parent is fetched there and matched
			// here by name.
			Style style3 = c.chyv().cjfi().GetStyle(c.chyb);
			string name = style3.Name;
			int num5 = base.InnerList.Count - 1;
			int num6 = -1;
			for (; num5 > -1; num5--)
			{
				if (base.InnerList[num5] == null)
				{
					// Keeps the two lowest free slots: num for the parent and num6 for the child.
					// For example, with nulls at 20 and 25, the parent goes to 20 and the child to
					// 25.
					num6 = num;
					num = num5;
				}
				else if (base.InnerList[num5].Name == name)
				{
					break;
				}
			}
			if (num5 < 0)
			{
				if (c.chyv() != worksheets)
				{
					Style style13 = new Style(worksheets);
					style13.chyq(style3, e);
					style13.chyq(name);
					style13.chyq(false);
					num = StoreStyle(style13, num);
				}
				else
				{
					c.chyq(false);
					num = StoreStyle(c, num);
				}
				// The child points at whatever index the parent just received. If no free slot was
				// found, both the parent and the child are appended.
				Style style14 = new Style(worksheets);
				style14.chyq(c, e);
				style14.chyq(true);
				style14.chyb = num;
				return StoreStyle(style14, num6);
			}
			// The parent exists here, so the copy is compared against existing children of that
			// parent before it is stored.
			Style style15 = new Style(worksheets);
			style15.chyq(c, e);
			int parentIndex = num5;
			for (int num11 = base.InnerList.Count - 1; num11 > parentIndex; num11--)
			{
				if (base.InnerList[num11] == null)
				{
					num = num11;
					continue;
				}
				Style style16 = base.InnerList[num11];
				if (c == style16 || parentIndex == style16.chyb && style15.chza(style16))
				{
					return num11;
				}
			}
			style15.chyq(true);
			style15.chyb = parentIndex;
			return StoreStyle(style15, num);
		}
		// Unnamed style with no parent: it first tries the fallback slot 15, then any parentless
		// entry above it.
		if (string.IsNullOrEmpty(c.Name))
		{
			if (c.chza(base.InnerList[15]))
			{
				return 15;
			}
			Style style4 = c;
			Style style5 = null;
			// Compares a local copy when c belongs to another workbook, and reuses that copy if
			// nothing matches.
			if (worksheets != c.chyv())
			{
				style5 = new Style(worksheets);
				style5.chyq(c, e);
				style4 = style5;
			}
			for (int num7 = base.InnerList.Count - 1; num7 > 15; num7--)
			{
				if (base.InnerList[num7] == null)
				{
					num = num7;
					continue;
				}
				Style style6 = base.InnerList[num7];
				if (style4 == style6 || style6.chyb == 0 && style4.chza(style6))
				{
					return num7;
				}
			}
			Style style7 = null;
			if (style5 == null)
			{
				style7 = new Style(worksheets);
				style7.chyq(c, e);
			}
			else
			{
				style7 = style5;
			}
			return StoreStyle(style7, num);
		}
		int num8 = base.InnerList.Count - 1;
		int num9 = -1;
		string name2 = c.Name;
		for (; num8 >= 0; num8--)
		{
			if (base.InnerList[num8] == null)
			{
				num9 = num;
				num = num8;
				continue;
			}
			Style style8 = base.InnerList[num8];
			if (style8.Name == name2)
			{
				// A named style found here is overwritten in place. If it is from the same
				// workbook, the entry is replaced by c itself; otherwise, c's settings are copied
				// into the existing entry.
				if (style8.chyv() == c.chyv())
				{
					base.InnerList[num8] = c;
				}
				else
				{
					style8.chyq(c, null);
				}
				break;
			}
		}
		// The name is new: c or a copy is stored as the named entry, and then a child pointing at
		// it is stored in the next free slot.
		if (num8 < 0)
		{
			if (c.chyv() != worksheets)
			{
				Style style9 = new Style(worksheets);
				style9.chyq(c, e);
				style9.chyq(name2);
				style9.chyq(false);
				num = StoreStyle(style9, num);
			}
			else
			{
				c.chyq(false);
				num = StoreStyle(c, num);
			}
			Style style10 = new Style(worksheets);
			style10.chyq(c, null);
			style10.chyq(true);
			style10.chyq(0);
			style10.chyb = num;
			return StoreStyle(style10, num9);
		}
		int num10 = num8;
		// c is switched with chyq(true) while children are compared, and chyq(false) restores it
		// on both return paths. chyy() is saved in b and restored when a new child is built.
		c.chyq(true);
		byte b = c.chyy();
		for (num8 = base.InnerList.Count - 1; num8 > num10; num8--)
		{
			if (base.InnerList[num8] == null)
			{
				num = num8;
				continue;
			}
			Style style11 = base.InnerList[num8];
			if (style11.chyb == num10 && style11.chyq(c, b))
			{
				c.chyq(false);
				return num8;
			}
		}
		Style style12 = new Style(worksheets);
		style12.chyr(c, e);
		style12.chyq(true);
		style12.chyq(0);
		style12.chyb = num10;
		c.chyq(false);
		c.chyq(b);
		return StoreStyle(style12, num);
	}

	[IndexerName("cjpk")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public Style this[int c]
	{
		get
		{
			return base.InnerList[c];
		}
		set
		{
			base.InnerList[c] = value;
		}
	}

	/// <summary>
	/// Finds or adds an entry equal to c with parent index e. The chyx() state of c is forced on
	/// for the search and restored on every exit.
	/// </summary>
	internal int AddStyleAt(Style c, int e, CopyOptions g)
	{
		bool flag = c.chyx();
		c.chyr(true);
		Style style = null;
		Style style2 = c;
		if (worksheets != c.chyv())
		{
			style = new Style(worksheets);
			style.chyq(c, g);
			style2 = style;
		}
		int num = -1;
		// Candidates lie above both e and slot 14, because a child is expected at a higher index
		// than its parent.
		for (int num2 = base.InnerList.Count - 1; num2 > Math.Max(14, e); num2--)
		{
			if (base.InnerList[num2] == null)
			{
				num = num2;
				continue;
			}
			Style style3 = base.InnerList[num2];
			if (c == style3 || e == style3.chyb && style2.chza(style3))
			{
				c.chyr(flag);
				return num2;
			}
		}
		if (style == null)
		{
			style = new Style(worksheets);
			style.chyq(c, g);
		}
		style.chyb = e;
		c.chyr(flag);
		return StoreStyle(style, num);
	}

	/// <summary>
	/// Returns the highest matching index above 14, or -1. Parents are not checked.
	/// </summary>
	internal int FindStyleIndex(Style c)
	{
		for (int num = base.InnerList.Count - 1; num > 14; num--)
		{
			if (base.InnerList[num] != null)
			{
				Style style = base.InnerList[num];
				if (c.chza(style))
				{
					return num;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Only parentless entries qualify. If none match, a copy is stored, so this never returns -1.
	/// </summary>
	internal int FindPlainStyleIndex(Style c)
	{
		int num = -1;
		for (int num2 = base.InnerList.Count - 1; num2 > 14; num2--)
		{
			if (base.InnerList[num2] == null)
			{
				num = num2;
				continue;
			}
			Style style = base.InnerList[num2];
			if (style.chyb == 0)
			{
				if (c.chza(style))
				{
					return num2;
				}
			}
		}
		Style style2 = new Style(worksheets);
		style2.chyq(c, null);
		return StoreStyle(style2, num);
	}

	/// <summary>
	/// g is the base style index; an out-of-range g uses slot 15 as the base. A non-negative c sets
	/// a numeric format, otherwise the format string e is used. If the base already has that
	/// format, g is returned unchanged.
	/// </summary>
	internal int FindOrCreateNumberFormat(int c, string e, int g)
	{
		Style c2;
		if (g < 0 || g >= Count)
		{
			c2 = base.InnerList[15];
		}
		else
		{
			c2 = base.InnerList[g];
		}
		if (c == c2.Number)
		{
			return g;
		}
		if (e != null && e.Equals(c2.chzf()))
		{
			return g;
		}
		Style style = new Style(worksheets);
		style.chyq(c2, null);
		if (c > -1)
		{
			style.Number = c;
		}
		else
		{
			style.chyr(e);
		}
		return GetOrAddStyle(style);
	}

	internal int AppendStyle(Style c)
	{
		base.InnerList.Add(c);
		return base.InnerList.Count - 1;
	}

	internal int AppendStyleRaw(Style newStyle)
	{
		base.InnerList.Add(newStyle);
		return base.InnerList.Count - 1;
	}

	/// <summary>
	/// Scans the whole list, including the low slots. A same-named entry is replaced. Otherwise the
	/// lowest null slot is used, and only if there is none is the style appended.
	/// </summary>
	internal int ReplaceOrAppendStyle(Style newStyle)
	{
		newStyle.chyq(false);
		string name = newStyle.Name;
		int num = -1;
		for (int num2 = base.InnerList.Count - 1; num2 > -1; num2--)
		{
			if (base.InnerList[num2] == null)
			{
				num = num2;
			}
			else if (base.InnerList[num2].Name == name)
			{
				base.InnerList[num2] = newStyle;
				return num2;
			}
		}
		if (num != -1 && base.InnerList[num] == null)
		{
			base.InnerList[num] = newStyle;
			return num;
		}
		base.InnerList.Add(newStyle);
		return base.InnerList.Count - 1;
	}

	/// <summary>
	/// Unlike the other add methods, this one takes the first gap at or above 15, searching upward.
	/// </summary>
	internal int AddStyleInFreeSlot(Style newStyle)
	{
		int count = base.InnerList.Count;
		for (int i = 15; i < count; i++)
		{
			if (base.InnerList[i] == null)
			{
				base.InnerList[i] = newStyle;
				return i;
			}
		}
		base.InnerList.Add(newStyle);
		return count;
	}

	/// <summary>
	/// An existing same-named entry is returned untouched. When e is true, a named copy is stored
	/// instead of c itself.
	/// </summary>
	public int FindOrAddStyle(Style c, bool e, CopyOptions g)
	{
		c.chyq(false);
		string name = c.Name;
		int num = -1;
		for (int num2 = base.InnerList.Count - 1; num2 > -1; num2--)
		{
			if (base.InnerList[num2] == null)
			{
				num = num2;
			}
			else if (base.InnerList[num2].Name == name)
			{
				return num2;
			}
		}
		if (e)
		{
			Style style = new Style(worksheets);
			style.chyq(c, g);
			style.chyq(name);
			return StoreStyle(style, num);
		}
		return StoreStyle(c, num);
	}

	internal int ReplaceStyleByName(Style c)
	{
		c.chyq(false);
		string name = c.Name;
		int num = -1;
		for (int num2 = base.InnerList.Count - 1; num2 > -1; num2--)
		{
			if (base.InnerList[num2] == null)
			{
				num = num2;
			}
			else if (base.InnerList[num2].Name == name)
			{
				base.InnerList[num2] = c;
				return num2;
			}
		}
		return StoreStyle(c, num);
	}

	/// <summary>
	/// Null slots are copied as null so that every index, and every chyb parent reference, keeps
	/// its meaning. Clear also resets canCompact.
	/// </summary>
	internal void CopyStylesFrom(StyleCollection2 c)
	{
		Clear();
		int count = c.InnerList.Count;
		for (int i = 0; i < count; i++)
		{
			if (c.InnerList[i] == null)
			{
				base.InnerList.Add(null);
				continue;
			}
			Style style = new Style(worksheets);
			Style style2 = c.InnerList[i];
			style.chyq(style2, null);
			style.chyb = style2.chyb;
			style.chyq(style2.Name);
			base.InnerList.Add(style);
		}
	}

	internal void InitFonts()
	{
		FontTable fonts = worksheets.cjfg();
		// Adds five fonts, for codes 0 to 4.
		for (int i = 0; i < 5; i++)
		{
			Font font = new Font(worksheets, null, false);
			font.cfet(i);
			if (i == 4)
			{
				i = 5;
			}
			fonts.AddFont(font);
		}
	}

	/// <summary>
	/// Builds the default layout: slot 0 is named, slots 1 to 4 use fonts 1 and 2, and slots 5 to
	/// 20 use font 0. Slot 15 is the entry that gets chyq(true) and chyq(0). Slots 16 to 20 get
	/// names, Number values and chxy values.
	/// </summary>
	internal void InitDefaultStyles()
	{
		FontTable fonts = worksheets.cjfg();
		for (int i = 0; i < 5; i++)
		{
			Font font = new Font(worksheets, null, false);
			font.cfet(i);
			if (i == 4)
			{
				i = 5;
			}
			fonts.AddFont(font);
		}
		Style style = new Style(worksheets);
		style.chyq(false);
		style.chyq(StringTable.xjd(-301362751));
		style.Font.cfet(0);
		style.Number = 0;
		style.chxy = 0;
		style.chyq(252);
		base.InnerList.Add(style);
		for (int j = 0; j < 2; j++)
		{
			style = new Style(worksheets);
			style.chyq(false);
			style.Font.cfet(1);
			style.Number = 0;
			style.chyq(8);
			base.InnerList.Add(style);
		}
		for (int k = 0; k < 2; k++)
		{
			style = new Style(worksheets);
			style.chyq(false);
			style.Font.cfet(2);
			style.Number = 0;
			style.chyq(8);
			base.InnerList.Add(style);
		}
		// The loop index l maps to list index l + 5, so case 10 fills slot 15 and cases 11 to 15
		// fill slots 16 to 20.
		for (int l = 0; l < 16; l++)
		{
			style = new Style(worksheets);
			style.Font.cfet(0);
			if (l == 10)
			{
				style.chyq(true);
			}
			else
			{
				style.chyq(false);
			}
			switch (l)
			{
			default:
				style.chyq(8);
				break;
			case 10:
				style.chyq(0);
				break;
			case 11:
				style.Number = 9;
				style.chyq(StringTable.xjd(-301338975));
				style.chyq(4);
				style.chxy = 5;
				break;
			case 12:
				style.Number = 44;
				style.chyq(StringTable.xjd(-301088841));
				style.chyq(4);
				style.chxy = 4;
				break;
			case 13:
				style.Number = 42;
				style.chyq(StringTable.xjd(-301088880));
				style.chyq(4);
				style.chxy = 7;
				break;
			case 14:
				style.Number = 43;
				style.chyq(StringTable.xjd(-301088837));
				style.chyq(4);
				style.chxy = 3;
				break;
			case 15:
				style.Number = 41;
				style.chyq(StringTable.xjd(-301088864));
				style.chyq(4);
				style.chxy = 6;
				break;
			}
			base.InnerList.Add(style);
		}
	}

	protected override void OnClearComplete()
	{
		base.OnClearComplete();
		canCompact = true;
	}

	/// <summary>
	/// Puts style into slot l if l is not negative. Otherwise it is appended, after a one-time
	/// compaction once the list grows past 32768 entries.
	/// </summary>
	private int StoreStyle(Style style, int l)
	{
		if (l > -1)
		{
			base.InnerList[l] = style;
			return l;
		}
		int count = base.InnerList.Count;
		if (canCompact && count > 32768)
		{
			int num = CompactStyles(32768, TrimMode.Full);
			canCompact = false;
			count = base.InnerList.Count;
			if (num > 0)
			{
				// Rebuilds the list only when live entries are under one eighth of it. For
				// example, with count 40000 and num 36000, 4000 << 3 is 32000, which is less than
				// 40000. The style's own parent index is then translated through the map; indices
				// below map[0] did not move.
				if (count - num << 3 < count)
				{
					int[] map = RemapStyleIndices();
					if (map != null && style.chyb != 4095 && style.chyb >= map[0] && style.chyb < map.Length)
					{
						style.chyb = map[style.chyb];
					}
					count = base.InnerList.Count;
				}
				else
				{
					// Otherwise the first gap at 16 or above is filled. If the style's parent lies
					// above that gap, the parent is moved down into the gap and its later children
					// are repointed. The style then takes a second gap or the parent's old slot,
					// so it still sits above its parent.
					int i = 16;
					while (i < count)
					{
						if (base.InnerList[i] == null)
						{
							if (style.chyb > i)
							{
								int parentIndex = style.chyb;
								for (int j = count - 1; j > parentIndex; j--)
								{
									if (base.InnerList[j] != null && base.InnerList[j].chyb == parentIndex)
									{
										base.InnerList[j].chyb = i;
									}
								}
								base.InnerList[i] = base.InnerList[parentIndex];
								style.chyb = i;
								if (num > 1)
								{
									i++;
									for (; i < parentIndex; i++)
									{
										if (base.InnerList[i] == null)
										{
											base.InnerList[i] = style;
											return i;
										}
									}
								}
								base.InnerList[parentIndex] = style;
								return parentIndex;
							}
							base.InnerList[i] = style;
							return i;
						}
						i++;
					}
				}
			}
		}
		base.InnerList.Add(style);
		return count;
	}

	/// <summary>
	/// Returns flags sized to the list after trailing nulls are cut, ready for MarkUsedStyles. It
	/// returns null when the list has 16 or fewer entries, when all entries above 15 are null, or
	/// when MarkUsedStyles stops early.
	/// </summary>
	internal FlagSet2 GetUnusedStyleMap()
	{
		if (base.InnerList.Count < 17)
		{
			return null;
		}
		FlagSet2 flags = null;
		if (base.InnerList[base.InnerList.Count - 1] == null)
		{
			for (int num = base.InnerList.Count - 2; num > 15; num--)
			{
				if (base.InnerList[num] != null)
				{
					num++;
					flags = FlagSet2.ajss(num);
					base.InnerList.RemoveRange(num, base.InnerList.Count - num);
					break;
				}
			}
			if (flags == null)
			{
				return null;
			}
		}
		else
		{
			flags = FlagSet2.ajss(base.InnerList.Count);
		}
		if (MarkUsedStyles(flags))
		{
			return null;
		}
		return flags;
	}

	/// <summary>
	/// Sets a flag for each style index used by a column default, a column, a row or a cell on any
	/// sheet. Index 0 is never set by this walk. Returns true as soon as c.ajsz() is false after a
	/// sheet's columns or rows are marked.
	/// </summary>
	private bool MarkUsedStyles(FlagSet2 c)
	{
		c.ajsu(0, 16, true);
		for (int num = worksheets.Count - 1; num > -1; num--)
		{
			Cells cells = worksheets[num].Cells;
			ColumnCollection columns = cells.Columns;
			if (columns.ccvt != null && columns.ccvt.ccvm() > 0)
			{
				c[columns.ccvt.ccvm()] = true;
			}
			for (int num2 = columns.Count - 1; num2 > -1; num2--)
			{
				int num3 = columns.GetColumnByIndex(num2).ccvm();
				if (num3 > 0)
				{
					c[num3] = true;
				}
			}
			if (!c.ajsz())
			{
				return true;
			}
			EmptyRowSource rows = cells.Rows.chom.vyf(-1, -1, false);
			while (rows.syd())
			{
				TreeNode node = rows.GetFormat();
				int num3 = node.GetSize2();
				if (num3 > 0)
				{
					c[num3] = true;
				}
				if (node.GetSize() > 0)
				{
					// Walks the row's cell positions until the cursor returns a negative position.
					IPositionCursor cursor = node.GetSegment();
					int num4;
					while (true)
					{
						num4 = cursor.Position();
						if (num4 < 0)
						{
							break;
						}
						num3 = node.IndexOf(num4);
						if (num3 > 0)
						{
							c[num3] = true;
						}
					}
				}
			}
			if (!c.ajsz())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs CompactStyles, then treats count - c as the number of entries to free. Outside Full
	/// mode it stops if enough were already freed. The second pass removes named entries that no
	/// later entry points at as a parent: trailing ones are cut off the end, and inner ones become
	/// null.
	/// </summary>
	internal int RemoveUnusedStyles(int c, TrimMode e)
	{
		int num = CompactStyles(c, e);
		int count = base.InnerList.Count;
		c = count - c;
		if (e != TrimMode.Full && num >= c)
		{
			return num;
		}
		bool flag = true;
		for (int num2 = count - 1; num2 > 15; num2--)
		{
			if (flag)
			{
				if (base.InnerList[num2] == null)
				{
					continue;
				}
				if (!string.IsNullOrEmpty(base.InnerList[num2].Name))
				{
					bool flag2 = true;
					for (int i = num2 + 1; i < count; i++)
					{
						if (base.InnerList[i] != null && base.InnerList[i].chyb == num2)
						{
							flag2 = false;
							break;
						}
					}
					if (flag2)
					{
						// In modes other than Minimal, a childless named entry at the end is
						// skipped here and cut later along with the rest of the tail.
						if (e != TrimMode.Minimal)
						{
							continue;
						}
						c--;
						if (num < c)
						{
							continue;
						}
						base.InnerList.RemoveRange(num2, count - num2);
						return num;
					}
				}
				// The first entry that must stay ends the tail; everything above it is removed.
				flag = false;
				if (num2 < base.InnerList.Count - 1)
				{
					int num3 = count - num2 - 1;
					base.InnerList.RemoveRange(num2 + 1, num3);
					count -= num3;
				}
			}
			else
			{
				if (base.InnerList[num2] == null || string.IsNullOrEmpty(base.InnerList[num2].Name))
				{
					continue;
				}
				bool flag3 = true;
				for (int j = num2 + 1; j < count; j++)
				{
					if (base.InnerList[j] != null && base.InnerList[j].chyb == num2)
					{
						flag3 = false;
						break;
					}
				}
				if (flag3)
				{
					num++;
					base.InnerList[num2] = null;
					if (e == TrimMode.Minimal && num >= c)
					{
						return num;
					}
				}
			}
		}
		// Everything above slot 15 could go, so the list is cut back to 16 entries.
		if (flag)
		{
			base.InnerList.RemoveRange(16, count - 16);
			return 0;
		}
		return num;
	}

	/// <summary>
	/// First pass: trailing nulls are cut, and named entries and inner nulls are pre-flagged so
	/// they are kept; num counts the inner nulls. After MarkUsedStyles, every still-unflagged entry
	/// is unnamed and unused. Such entries are trimmed from the tail or set to null, and the method
	/// returns how many were freed.
	/// </summary>
	private int CompactStyles(int c, TrimMode e)
	{
		int num = 0;
		int i = base.InnerList.Count - 1;
		FlagSet2 flags = null;
		bool flag = true;
		int count;
		for (; i > 15; i--)
		{
			if (flag)
			{
				if (base.InnerList[i] == null)
				{
					continue;
				}
				flags = FlagSet2.ajss(i + 1);
				if (i < base.InnerList.Count - 1)
				{
					base.InnerList.RemoveRange(i + 1, base.InnerList.Count - i - 1);
				}
				flag = false;
				if (!string.IsNullOrEmpty(base.InnerList[i].Name))
				{
					flags[i] = true;
					continue;
				}
			}
			else if (base.InnerList[i] == null)
			{
				num++;
				flags[i] = true;
				continue;
			}
			if (!string.IsNullOrEmpty(base.InnerList[i].Name))
			{
				flags[i] = true;
			}
		}
		if (flag)
		{
			if (base.InnerList.Count > 16)
			{
				base.InnerList.RemoveRange(16, base.InnerList.Count - 16);
			}
			return 0;
		}
		// c is turned into a count by subtracting it from flags.ajsv().
		c = flags.ajsv() - c;
		if (e != TrimMode.Full && num >= c)
		{
			return num;
		}
		if (MarkUsedStyles(flags))
		{
			return num;
		}
		flag = true;
		for (count = flags.ajsv() - 1; count > 15; count--)
		{
			if (flag)
			{
				if (!flags[count])
				{
					if (e != TrimMode.Minimal)
					{
						continue;
					}
					c--;
					if (num < c)
					{
						continue;
					}
					base.InnerList.RemoveRange(count, flags.ajsv() - count);
					return num;
				}
				else
				{
					// Null slots met at the tail were already counted in num, so they are
					// uncounted as the tail shrinks.
					if (num > 0 && base.InnerList[count] == null)
					{
						c--;
						num--;
						continue;
					}
					if (count < flags.ajsv() - 1)
					{
						base.InnerList.RemoveRange(count + 1, flags.ajsv() - count - 1);
					}
					flag = false;
					// From here num counts only the entries this pass sets to null.
					num = 0;
				}
			}
			else
			{
				if (flags[count])
				{
					continue;
				}
				num++;
				base.InnerList[count] = null;
				if (e == TrimMode.Minimal && num >= c)
				{
					return num;
				}
			}
		}
		if (flag)
		{
			base.InnerList.RemoveRange(16, flags.ajsv() - 16);
			return 0;
		}
		return num;
	}

	/// <summary>
	/// Closes the gaps above 15 by moving later entries down, and merges unnamed entries equal to
	/// an earlier one with the same parent. Returns null if nothing moved. Otherwise it returns an
	/// array mapping each old index to its new one, with array[0] holding the first changed index;
	/// entries below that index are not filled in.
	/// </summary>
	internal int[] RemapStyleIndices()
	{
		int num = base.InnerList.Count;
		int[] array = null;
		if (base.InnerList[num - 1] == null)
		{
			num -= 2;
			while (num > 15 && base.InnerList[num] == null)
			{
				num--;
			}
			num++;
			base.InnerList.RemoveRange(num, base.InnerList.Count - num);
			if (num < 17)
			{
				return null;
			}
		}
		int num2 = -1;
		bool flag = false;
		int num3 = -1;
		int num4 = -1;
		for (int i = 16; i < num; i++)
		{
			if (base.InnerList[i] == null)
			{
				if (!flag)
				{
					flag = true;
					// Until the first gap is found num2 stays -1, so duplicate merging only starts
					// after a gap.
					array = new int[num];
					array[0] = i;
					num2 = i;
					num4 = i;
				}
				continue;
			}
			Style style = base.InnerList[i];
			if (string.IsNullOrEmpty(style.Name))
			{
				int num5 = style.chyb;
				// A parent that already moved is translated first, so duplicates are compared
				// using their new parent index.
				if (flag && num5 > num4 && num5 < i)
				{
					num5 = array[num5];
				}
				bool flag2 = false;
				for (int num6 = num2 - 1; num6 > 15; num6--)
				{
					Style style2 = base.InnerList[num6];
					if (style2.chyb == num5 && string.IsNullOrEmpty(style2.Name) && style.chza(style2))
					{
						flag2 = true;
						if (flag)
						{
							array[i] = num6;
							break;
						}
						flag = true;
						array = new int[num];
						array[0] = i;
						num2 = i;
						num4 = i;
						array[i] = num6;
						break;
					}
				}
				if (flag2)
				{
					continue;
				}
			}
			if (flag)
			{
				array[i] = num2;
				base.InnerList[num2] = style;
				num2++;
				int num7 = style.chyb;
				if (num7 <= num4)
				{
					continue;
				}
				if (num7 < i)
				{
					style.chyb = array[num7];
				}
				else if (num3 < 0 && num7 < array.Length)
				{
					num3 = num2 - 1;
				}
			}
		}
		if (flag)
		{
			base.InnerList.RemoveRange(num2, base.InnerList.Count - num2);
			if (num3 > -1)
			{
				for (; num3 < num2; num3++)
				{
					Style style3 = base.InnerList[num3];
					int num7 = style3.chyb;
					if (num7 > num3 && num7 < array.Length)
					{
						style3.chyb = array[num7];
					}
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Packs the border line types into bits: 0xC or 8 for the top border, and 3 or 2 for the
	/// bottom border, depending on which BorderStyles test the line style passes. Returns 0 when
	/// chyu() gives no borders.
	/// </summary>
	internal static byte GetBorderFlags(Style style)
	{
		BorderCollection borders = style.chyu();
		if (borders == null)
		{
			return 0;
		}
		byte b = 0;
		CellBorderType lineStyle = borders[BorderType.TopBorder].LineStyle;
		if (BorderStyles.yyk(lineStyle))
		{
			b = (byte)(b | 0xCu);
		}
		else if (BorderStyles.yyl(lineStyle))
		{
			b = (byte)(b | 8u);
		}
		lineStyle = style.Borders[BorderType.BottomBorder].LineStyle;
		if (BorderStyles.yyk(lineStyle))
		{
			b = (byte)(b | 3u);
		}
		else if (BorderStyles.yyl(lineStyle))
		{
			b = (byte)(b | 2u);
		}
		return b;
	}

	/// <summary>
	/// Computes border flags for entries 15 and up. If all are equal, it returns null for 0 or a
	/// one-byte array holding that value. For example, with flags 0,0,8,8,8 at 15 to 19, slots 17
	/// to 19 get 8, and slots 15 and 16 get 0.
	/// </summary>
	internal byte[] GetBorderFlagsArray()
	{
		if (base.InnerList.Count < 16)
		{
			return null;
		}
		bool flag = false;
		byte[] array = null;
		byte b = GetBorderFlags(base.InnerList[base.InnerList.Count - 1]);
		for (int num = base.InnerList.Count - 2; num > 14; num--)
		{
			if (flag)
			{
				array[num] = GetBorderFlags(base.InnerList[num]);
				continue;
			}
			byte b2 = GetBorderFlags(base.InnerList[num]);
			if (b2 != b)
			{
				flag = true;
				array = new byte[base.InnerList.Count];
				ArrayUtil.FillBytes(array, num + 1, array.Length, b);
				array[num] = b2;
			}
		}
		if (flag)
		{
			return array;
		}
		if (b == 0)
		{
			return null;
		}
		return new byte[1] { b };
	}
}
