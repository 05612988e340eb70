/*
 * Keeps the workbook's formatting records as an indexed list of Style objects, and columns, rows
 * and cells refer to these records by position. Slots 0 to 15 are the fixed built-in block created
 * by CreateDefaultStyles, and slot 15 serves as the default cell format. Later slots hold named
 * styles and the cell formats that point to them through ParentXFIndex, and lookups search for a
 * parent's cell formats only above the parent's index. The FindXFIndex overloads and AddInTable
 * first look for an equal entry, scanning from the end, and otherwise reuse a null slot they
 * passed or append; named styles are matched by name instead. Null slots are holes left by the
 * cleanup methods, which find used indexes by walking every sheet's columns, rows and cells, and
 * Condense closes those holes and reports how indexes moved.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using System.Collections;
using System;
using Aspose.Cells.Rendering;
using Aspose.Cells.DataProcessing;
using Aspose.Cells.Charts;
using Aspose.Cells.Styles;
using Aspose.Cells.Sorting;
using Aspose.Cells.SaveInfo;
using Aspose.Cells.GrapKit;
using Aspose.Cells.Drawing;
using Aspose.Cells.Replace;
using Aspose.Cells.Internal;
using Aspose.Cells.Rendering.SaveInfo;
using Aspose.Cells.Rendering.Pagination;
using Aspose.Cells.Coding;
using Aspose.Cells.PaperStyles;
using Aspose.Cells.Excel;
using Aspose.Cells.Lists;
using Aspose.Cells.Tables;

namespace Aspose.Cells
{
    /// <summary>
    /// Stores all formatting in a workbook.
    /// </summary>
    internal class XfCollection : CollectionBase<Style>, IStylePool
    {
        /// <summary>
        /// Size above which appending a new entry first triggers a single pass of CleanUpCellStyles
        /// with the RemoveMost strategy; see AddStyle(Style, int).
        /// </summary>
        private const int RUNTIME_CLEANUP_THRESHOLD = 32768;     // 0x8000

		/// <summary>
		/// Sheets of the owning workbook. Every Style this class creates is bound to it, and
		/// comparing it with a style's Sheets decides whether an incoming style belongs to another
		/// workbook and must be copied rather than stored.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private WorksheetCollection worksheets;
        /// <summary>
        /// One-shot switch for the automatic cleanup in AddStyle(Style, int). It is cleared after
        /// the first run and set again only when the list is cleared, so the scan happens at most
        /// once per fill.
        /// </summary>
        private bool cleanup = true;

        /// <summary>
        /// Starts empty. Several methods read slot 15 directly, so the list must be filled, for
        /// instance by CreateDefaultStyles or Copy, before lookups are made.
        /// </summary>
        internal XfCollection(WorksheetCollection worksheets)
            : base(null)
        {
            this.worksheets = worksheets;
        }

        /// <summary>
        /// Counts every slot, null holes included, so it is one past the highest index.
        /// </summary>
        public int CeilingXF
        {
            get { return base.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether this collection contains internally defined styles
        /// </summary>
        public bool IsBuiltIn
        {
            get { return true; }
        }

        /// <summary>
        /// Out-of-range indexes, negatives included, fall back to slot 15, the default cell format,
        /// instead of throwing; a null hole inside the range is returned as null.
        /// </summary>
        public Style GetRefStyle(int xfIndex)
        {
            if ((xfIndex > -1) && (xfIndex < InnerList.Count))
                return InnerList[xfIndex];
            return InnerList[15];
        }

        /// <summary>
        /// Scans from the highest index down, so when two entries share a name the later one wins.
        /// A null or empty name, or an empty list, yields null.
        /// </summary>
        public Style GetNamedStyle(string name)
        {
            if ((name != null) && (name != "") && (InnerList.Count > 0))
            {
                for (int i = InnerList.Count - 1; i >= 0; i--)
                {
                    Style style = InnerList[i] as Style;
                    if ((style != null) && (style.Name == name))
                    {
                        return style;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same downward scan as GetNamedStyle but returns the position, or -1. There is
        /// no guard on the name, so a null or empty name is compared like any other.
        /// </summary>
        public int FindNamedStyle(string name)
        {
            if (InnerList.Count > 0)
            {
                for (int i = InnerList.Count - 1; i >= 0; i--)
                {
                    Style style = InnerList[i] as Style;
                    if ((style != null) && (style.Name == name))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the highest index whose BuiltinId matches, or -1 when none matches or the list
        /// is empty.
        /// </summary>
        public int GetBuiltInStyle(int builtInId)
        {
            if (InnerList.Count > 0)
            {
                for (int i = InnerList.Count - 1; i >= 0; i--)
                {
                    Style style = InnerList[i] as Style;
                    if ((style != null) && (style.BuiltinId == builtInId))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Overwrites the slot in place without any lookup, so cell formats whose ParentXFIndex
        /// points here now resolve to the new object.
        /// </summary>
        public void SetRefStyle(int xfIndex, Style style)
        {
            InnerList[xfIndex] = style;
        }

        /// <summary>
        /// Delegates with null CopyOptions.
        /// </summary>
        public int FindXFIndex(Style style)
        {
            return this.FindXFIndex(style, null);
        }

        /// <summary>
        /// Returns the index of an entry equal to the style, adding one when none exists. It takes
        /// one of three paths: a cell format with a real parent (ParentXFIndex above 0 and not
        /// 4095), an unnamed style without such a parent, or a named style. Each path scans from
        /// the end and remembers the lowest null slot it passes as spareIndex, which
        /// AddStyle(Style, int) fills before it would append.
        /// </summary>
        public int FindXFIndex(Style style, CopyOptions options)
        {
            //Start lookup from bottom - since null and default values likely appear last
            int spareIndex = -1;

            Style cur;

            // A ParentXFIndex of 4095 is handled like 0, so such a style takes one of the
            // parentless paths below.
            if ((style.ParentXFIndex > 0) && (style.ParentXFIndex != 4095))
            {

                // Same workbook: the parent index is valid here as is, so only entries above both
                // the parent and the built-in block are compared.
                if (style.Sheets == this.worksheets)
                {
                    int parentKey = style.ParentXFIndex;

                    // Example: parent 3 gives 15, so the scan stops above slot 15; parent 40
                    // compares only slots above 40, so a match is found only if it sits above its
                    // parent.
                    int startingIdx = Math.Max(15, parentKey);

                    for (int i = InnerList.Count - 1; i > startingIdx; i--)
                    {
                        cur = InnerList[i];

                        if (cur == null)
                        {
                            spareIndex = i;
                            continue;
                        }



                        // Reference equality short-circuits; otherwise the parent index and the
                        // IsEqual comparison must both agree.
                        if ((style == cur) || ((parentKey == cur.ParentXFIndex) && style.IsEqual(cur)))
                        {
                            return i;
                        }
                    }

                    // The caller's object is not stored on this path; a copy marked as a cell
                    // format with the same parent is added instead.
                    Style st = new Style(this.worksheets);
                    st.InnerCopy(style, options);
                    st.IsCellStyle = true;
                    st.ParentXFIndex = parentKey;

                    return this.AddStyle(st, spareIndex);
                }
                else
                {
                    // Other workbook: the parent is read from the source pool and matched here by
                    // name, because its index has meaning only in the source.
                    Style parent = style.Sheets.StylePool.GetRefStyle(style.ParentXFIndex);
                    // This reassigns the source parent's Sheets when they differ, so the call can
                    // change the parent object itself.
                    if (parent.Sheets != style.Sheets)
                    {
                        parent.Sheets = style.Sheets;
                    }
                    string parentName = parent.Name;

                    // spareIndex ends as the lowest null passed and spare2 as the next higher one,
                    // so a parent copied into spareIndex keeps its cell format in spare2 above it.
                    // With a single hole, spare2 stays -1 and the cell format is appended.
                    int i = InnerList.Count - 1;
                    int spare2 = -1;
                    for (; i > -1; i--)
                    {
                        if (InnerList[i] == null)
                        {
                            spare2 = spareIndex;
                            spareIndex = i;
                            continue;
                        }
                        if (InnerList[i].Name == parentName)
                        {
                            break;
                        }
                    }

                    // No style by that name exists here, so the parent is copied in as a named
                    // style first, and its new index becomes the cell format's ParentXFIndex.
                    if (i < 0)
                    {
                        Style st = new Style(this.worksheets);

                        st.InnerCopy(parent, options);

                        st.SetInternalName(parent.Name);
                        st.IsCellStyle = false;

                        spareIndex = AddStyle(st, spareIndex);

                        Style st2 = new Style(this.worksheets);
                        st2.InnerCopy(style, options);
                        st2.IsCellStyle = true;
                        st2.ParentXFIndex = spareIndex;

                        return this.AddStyle(st2, spare2);
                    }

                    // Parent found at i: the incoming style is copied first so that IsEqual
                    // compares an object bound to this workbook, then the scan repeats above i.
                    Style st3 = new Style(this.worksheets);
                    st3.InnerCopy(style, options);
                    int parentSetKey = i;

                    i = InnerList.Count - 1;
                    for (; i > parentSetKey; i--)
                    {
                        if (InnerList[i] == null)
                        {
                            spareIndex = i;
                            continue;
                        }
                        cur = InnerList[i];
                        if ((style == cur) || ((parentSetKey == cur.ParentXFIndex) && st3.IsEqual(cur)))
                        {
                            return i;
                        }
                    }

                    st3.IsCellStyle = true;
                    st3.ParentXFIndex = parentSetKey;

                    return this.AddStyle(st3, spareIndex);
                }
            }
            else if (String.IsNullOrEmpty(style.Name))
            {
                // Unnamed with no real parent: slot 15 is tried first, so a style equal to the
                // default cell format never gets an entry of its own.
                if (style.IsEqual(InnerList[15]))
                {
                    return 15;
                }

                Style sOfParentIsNull = style,
                st3 = null;
                // A foreign style is copied once up front, and that copy is both compared and
                // stored; a local style is compared as is and copied only when it is added.
                if (worksheets != style.Sheets)
                {
                    st3 = new Style(worksheets);
                    st3.InnerCopy(style, options);
                    sOfParentIsNull = st3;
                }
                int i = InnerList.Count - 1;
                // Only parentless entries above slot 15 count as matches here.
                for (; i > 15; i--)
                {
                    if (InnerList[i] == null)
                    {
                        spareIndex = i;
                        continue;
                    }

                    cur = InnerList[i];
                    if ((sOfParentIsNull == cur) || ((0 == cur.ParentXFIndex) && sOfParentIsNull.IsEqual(cur)))
                    {
                        return i;
                    }

                }
                Style st4 = null;
                if (st3 == null)
                {
                    st4 = new Style(worksheets);
                    st4.InnerCopy(style, options);
                }
                else
                {
                    st4 = st3;
                }
                return this.AddStyle(st4, spareIndex);
            }

            // Named style: the entry with the same name is located from the end. Nulls passed are
            // tracked as in the foreign-parent path, so a new named style and its cell format can
            // land in ascending holes.
            int setIdx = InnerList.Count - 1;
            int spare = -1;

            string myName = style.Name;

            while (setIdx >= 0)
            {
                if (InnerList[setIdx] == null)
                {
                    spare = spareIndex;
                    spareIndex = setIdx;
                    setIdx--;
                    continue;
                }
                cur = InnerList[setIdx];



                // A name match is replaced by the caller's object when it belongs to the same
                // workbook, or is updated in place from it otherwise, so the named style takes the
                // caller's latest definition.
                if (cur.Name == myName)
                {


                    if (cur.Sheets == style.Sheets)
                    {
                        InnerList[setIdx] = style;
                    }
                    else
                    {
                        cur.InnerCopy(style, null);
                    }
                    break;
                }

                setIdx--;
            }

		
			// No such name: the caller's object itself is stored as the named style, and a copy
			// with UsedFlag 0 is added as the cell format that points to it. The index of that
			// cell format is returned.
			if (setIdx < 0)
			{
				style.IsCellStyle = false;
				spareIndex = this.AddStyle(style, spareIndex);

				Style np = new Style(this.worksheets);
				np.InnerCopy(style, null);

				np.IsCellStyle = true;
				np.UsedFlag = 0;
				np.ParentXFIndex = spareIndex;

				return this.AddStyle(np, spare);
			}

			int setKey = setIdx;
			// IsCellStyle is switched on only for the comparison below and is set back to false on
			// both later exits. UsedFlag is saved so it can be passed to IsEqual and restored
			// after the copy.
			style.IsCellStyle = true;

			byte _usedFlag = style.UsedFlag;



			for (setIdx = InnerList.Count - 1; setIdx > setKey; setIdx--)
			{
				if (InnerList[setIdx] == null)
				{
					spareIndex = setIdx;
					continue;
				}

				cur = InnerList[setIdx];

				// Matches only cell formats whose parent is this named style and that equal it
				// under the saved UsedFlag.
				if ((cur.ParentXFIndex == setKey) && cur.IsEqual(style, _usedFlag))
				{
                    style.IsCellStyle = false;
					return setIdx;
				}
			}

			// style not found. Append new one to get new XF index
			Style st6 = new Style(this.worksheets);
			st6.CopyFromNamedStyle(style, options);

			st6.IsCellStyle = true;
			st6.UsedFlag = 0;
			st6.ParentXFIndex = setKey;

			style.IsCellStyle = false;
			style.UsedFlag = _usedFlag;

			return this.AddStyle(st6, spareIndex);
		}

        public Style this[int index]
        {
            get { return InnerList[index]; }
            set { InnerList[index] = value; }
        }

        /// <summary>
        /// Looks up a cell format under an explicit parent. IsCellStyle is forced on through
        /// SetInternalIsCellStyle for the comparison and restored on both exits. A style from
        /// another workbook is copied once, and that copy is compared and stored. The scan covers
        /// slots above max(14, parentXFIndex), so for parents below 15, slot 15 is also a
        /// candidate.
        /// </summary>
        internal int FindXFIndex(Style style, int parentXFIndex, CopyOptions options)
        {
            bool cstyle = style.IsCellStyle;
            style.SetInternalIsCellStyle(true);

            Style styleInSheets = null, s = style;
            if (this.worksheets != style.Sheets)
            {
                styleInSheets = new Style(this.worksheets);
                styleInSheets.InnerCopy(style, options);

                s = styleInSheets;
            }

            int spareIndex = -1;
            Style res;

            int i = InnerList.Count - 1;
            for (; i > Math.Max(14, parentXFIndex); i--)
            {
                if (InnerList[i] == null)
                {
                    spareIndex = i;
                    continue;
                }

                res = InnerList[i];
                if ((style == res) || ((parentXFIndex == res.ParentXFIndex) && s.IsEqual(res)))
                {
                    style.SetInternalIsCellStyle(cstyle);
                    return i;
                }
            }

            if (styleInSheets == null)
            {
                styleInSheets = new Style(this.worksheets);
                styleInSheets.InnerCopy(style, options);
            }

            // Only the stored copy gets the requested parent; the caller's style keeps its own
            // ParentXFIndex.
            styleInSheets.ParentXFIndex = parentXFIndex;
            style.SetInternalIsCellStyle(cstyle);

            return this.AddStyle(styleInSheets, spareIndex);
        }

        /// <summary>
        /// Finds an equal entry above slot 14 without regard to parent and without adding anything,
        /// returning -1 when none matches.
        /// </summary>
        internal int CheckXFIndex(Style style)
        {
            for (int i = InnerList.Count - 1; i > 14; i--)
            {
                if ((InnerList[i] != null) && style.IsEqual(InnerList[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Works like the unnamed path of FindXFIndex but without the slot 15 shortcut or a
        /// workbook check. A match must have ParentXFIndex 0, and the stored entry is always a new
        /// copy bound to this workbook.
        /// </summary>
        internal int AddInTable(Style style)
        {
            int spareIndex = -1;

            Style cur;
            for (int i = InnerList.Count - 1; i > 14; i--)
            {
                if (InnerList[i] == null)
                {
                    spareIndex = i;
                    continue;
                }

                cur = InnerList[i];
                if ((cur.ParentXFIndex == 0) && style.IsEqual(cur))
                {
                    return i;
                }
            }

            Style dstStyle = new Style(this.worksheets);
            dstStyle.InnerCopy(style, null);
            return this.AddStyle(dstStyle, spareIndex);
        }

        /// <summary>
        /// Derives a format that differs from origXF only in its number format: nbr when it is
        /// above -1, otherwise the custom string fmt. If the base already has that number or that
        /// custom string, origXF is returned and nothing is added. Otherwise the modified copy goes
        /// through FindXFIndex. Example: origXF 20 with Number 0 and nbr 9 yields a copy with
        /// Number 9, which reuses an equal entry or gets a slot. An out-of-range origXF uses slot
        /// 15 as the base.
        /// </summary>
        internal int CombineStyle(int nbr, string fmt, int origXF)
        {
            Style orgStyle;

            if ((origXF >= 0) && (origXF < InnerList.Count))
            {
                orgStyle = InnerList[origXF];
            }
            else
            {
                orgStyle = InnerList[15];
            }

            if (nbr == orgStyle.Number)
            {
                return origXF;
            }
            if ((fmt != null) && fmt.Equals(orgStyle.InnerCustom))
            {
                return origXF;
            }

            Style newStyle = new Style(this.worksheets);
            newStyle.InnerCopy(orgStyle, null);

            if (nbr > -1)
            {
                newStyle.Number = nbr;
            }
            else
            {
                newStyle.InnerCustom = fmt;
            }

            return this.FindXFIndex(newStyle);

        }

        /// <summary>
        /// Appends without a lookup or reuse of holes, so the returned index is the current end of
        /// the list.
        /// </summary>
        internal int AppendReadStyle(Style style)
        {
            InnerList.Add(style);
            return (InnerList.Count - 1);
        }

        /// <summary>
        /// Same as AppendReadStyle; the style's flags are left as given.
        /// </summary>
        internal int AppendReadNamedStyle(Style style)
        {
            InnerList.Add(style);
            return (InnerList.Count - 1);
        }

        /// <summary>
        /// Registers a named style: it replaces a same-named entry in place, else fills the lowest
        /// null slot, else appends. Unlike AddNamedStyle, it writes the list directly, so the
        /// automatic cleanup in AddStyle(Style, int) never runs from here.
        /// </summary>
        internal int AddReadNamedStyle(Style style)
        {
            style.IsCellStyle = false;

            string text = style.Name;

            int spareIndex = -1;

            for (int i = InnerList.Count - 1; i > -1; i--)
            {
                if (InnerList[i] == null)
                {
                    spareIndex = i;
                    continue;
                }

                if (InnerList[i].Name == text)
                {
                    InnerList[i] = style;
                    return i;
                }
            }
            if (spareIndex != -1 && (InnerList[spareIndex] == null))
            {
                InnerList[spareIndex] = style;
                return spareIndex;
            }

            InnerList.Add(style);
            return (InnerList.Count - 1);
        }

        /// <summary>
        /// Fills the first null at or above slot 15, searching upward, otherwise appends. This
        /// overload never triggers the automatic cleanup.
        /// </summary>
        internal int AddStyle(Style style)
        {
            int ceilingXF = InnerList.Count;

            for (int i = 15; i < ceilingXF; i++)
            {
                if (InnerList[i] == null)
                {
                    InnerList[i] = style;
                    return i;
                }
            }

            InnerList.Add(style);
            return ceilingXF;
        }

        /// <summary>
        /// Returns the index of a same-named entry without touching it. Only when none exists is
        /// the style added, as a copy bound to this workbook and given the same name when clone is
        /// true, or as the object itself otherwise. The caller's style is marked as a named style
        /// in every case.
        /// </summary>
        public int FindNamedStyleWithoutReplace(Style style, bool clone, CopyOptions copyOptions)
        {
            style.IsCellStyle = false;

            string text = style.Name;
            int spareIndex = -1;

            for (int i = InnerList.Count - 1; i > -1; i--)
            {
                if (InnerList[i] == null)
                {
                    spareIndex = i;
                    continue;
                }

                if (InnerList[i].Name == text)
                {
                    return i;
                }
            }

            if (clone)
            {
                Style dstStyle = new Style(this.worksheets);
                dstStyle.InnerCopy(style, copyOptions);
                dstStyle.SetInternalName(text);

                return this.AddStyle(dstStyle, spareIndex);

            }
            else
                return AddStyle(style, spareIndex);
        }

        /// <summary>
        /// Named styles are keyed by name. An existing entry with that name is replaced by the
        /// caller's object at the same index, so cell formats that point to it now inherit from the
        /// new one.
        /// </summary>
        internal int AddNamedStyle(Style style)
        {
            style.IsCellStyle = false;

            string text = style.Name;
            int spareIndex = -1;

            for (int i = InnerList.Count - 1; i > -1; i--)
            {
                if (InnerList[i] == null)
                {
                    spareIndex = i;
                    continue;
                }

                if (InnerList[i].Name == text)
                {
                    InnerList[i] = style;
                    return i;
                }
            }

            return this.AddStyle(style, spareIndex);
        }

        /// <summary>
        /// Rebuilds this list as a slot-by-slot copy of source. Nulls stay null, so every index and
        /// every ParentXFIndex means the same here as in source. Clear also re-arms the automatic
        /// cleanup through OnClearComplete.
        /// </summary>
        internal void Copy(XfCollection source)
        {
            this.Clear();
            int ceilingXF = source.InnerList.Count;

            for (int i = 0; i < ceilingXF; i++)
            {
                if (source.InnerList[i] == null)
                {
                    InnerList.Add(null);
                    continue;
                }

                Style dstStyle = new Style(this.worksheets);
                Style srcStyle = source.InnerList[i];
                dstStyle.InnerCopy(srcStyle, null);

                // ParentXFIndex and the name are assigned after InnerCopy, so the copy keeps the
                // source's parent index and name.
                dstStyle.ParentXFIndex = srcStyle.ParentXFIndex;
                dstStyle.SetInternalName(srcStyle.Name);

                InnerList.Add(dstStyle);
            }
        }


        /// <summary>
        /// Adds five default fonts with FontIndex 0 to 4 to the workbook's font collection.
        /// </summary>
        internal void CreateDefaultFonts()
        {
            FontCollection fonts = this.worksheets.Fonts;
            for (int i = 0; i < 5; i++)
            {
                Font font = new Font(this.worksheets, null, false);

                font.FontIndex = i;
                if (i == 4)
                {
                    i = 5;
                }

                fonts.Add(font);
            }
        }


        /// <summary>
        /// Adds the same five fonts as CreateDefaultFonts, then appends the fixed layout the rest
        /// of this class assumes. Slot 0 is Normal, slots 1-2 use font 1, slots 3-4 use font 2, and
        /// slots 5-14 are unnamed with UsedFlag 8. Slot 15 is the only entry marked as a cell
        /// format, and slots 16-20 are the named Percent, Currency, Currency [0], Comma and Comma
        /// [0] styles. The layout holds only when the list starts empty.
        /// </summary>
        internal void CreateDefaultStyles()
        {
            FontCollection fonts = this.worksheets.Fonts;
            for (int i = 0; i < 5; i++)
            {
                Font font = new Font(this.worksheets, null, false);

                font.FontIndex = i;
                if (i == 4)
                {
                    i = 5;
                }

                fonts.Add(font);
            }

            Style style;
            style = new Style(worksheets);
            style.IsCellStyle = false;
            style.SetInternalName("Normal");
            style.Font.FontIndex = 0;
            style.Number = 0;
            style.BuiltinId = 0;
            style.UsedFlag = 0xfc;
            InnerList.Add(style);

            for (int i = 0; i < 2; i++)
            {
                style = new Style(worksheets);
                style.IsCellStyle = false;
                style.Font.FontIndex = 1;
                style.Number = 0;
                style.UsedFlag = 8;
                InnerList.Add(style);
            }

            for (int i = 0; i < 2; i++)
            {
                style = new Style(worksheets);
                style.IsCellStyle = false;
                style.Font.FontIndex = 2;
                style.Number = 0;
                style.UsedFlag = 8;
                InnerList.Add(style);
            }

            // Sixteen entries fill slots 5 to 20, with i mapping to slot i + 5, so case 10 is slot
            // 15.
            for (int i = 0; i < 16; i++)
            {
                style = new Style(worksheets);
                style.Font.FontIndex = 0;

                if (i == 10)
                    style.IsCellStyle = true;
                else
                    style.IsCellStyle = false;

                switch (i)
                {
                    // Slot 15: the default cell format, returned by GetRefStyle and used by
                    // CombineStyle for out-of-range indexes, and tried first by FindXFIndex for
                    // unnamed styles.
                    case 10:
                        style.UsedFlag = 0;
                        break;
                    // Each named built-in pairs a number format id with a BuiltinId; Percent, for
                    // example, uses format 9 and BuiltinId 5.
                    case 11:
                        style.Number = 9;
                        style.SetInternalName("Percent");
                        style.UsedFlag = 0x04;
                        style.BuiltinId = 0x05;
                        break;
                    case 12:
                        style.Number = 44;
                        style.SetInternalName("Currency");
                        style.UsedFlag = 0x04;
                        style.BuiltinId = 0x04;
                        break;
                    case 13:
                        style.Number = 42;
                        style.SetInternalName("Currency [0]");
                        style.UsedFlag = 0x04;
                        style.BuiltinId = 0x07;
                        break;
                    case 14:
                        style.Number = 43;
                        style.SetInternalName("Comma");
                        style.UsedFlag = 0x04;
                        style.BuiltinId = 0x03;
                        break;
                    case 15:
                        style.Number = 41;
                        style.SetInternalName("Comma [0]");
                        style.UsedFlag = 0x04;
                        style.BuiltinId = 0x06;
                        break;
                    default:
                        style.UsedFlag = 8;
                        break;
                }
                InnerList.Add(style);
            }
        }

        /// <summary>
        /// Runs after the list is cleared and re-arms the one-shot cleanup in AddStyle(Style, int).
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            cleanup = true;
        }

        /// <summary>
        /// Stores style at index when a hole was found by the caller. Otherwise it appends, except
        /// that the first append beyond 32768 entries while the switch is armed runs
        /// CleanUpCellStyles with RemoveMost and disarms the switch first. The returned value is
        /// where the style actually landed, which can be a reused hole rather than the end.
        /// </summary>
        int AddStyle(Style style, int index)
        {
            if (index > -1)
            {
                InnerList[index] = style;
                return index;
            }
            index = InnerList.Count;

            if (cleanup && index > RUNTIME_CLEANUP_THRESHOLD)
            {
                int removed = CleanUpCellStyles(RUNTIME_CLEANUP_THRESHOLD, StyleCleanupStrategy.RemoveMost);
                cleanup = false;
                index = InnerList.Count;

                if (removed > 0)
                {
                    // More than seven eighths of the slots were freed, so the list is compacted
                    // with Condense. Example: index 40000 and removed 36000 give 4000 << 3 =
                    // 32000, which is below 40000.
                    if (((index - removed) << 3) < index)
                    {
                        Condense();
                        index = InnerList.Count;
                    }
                    else
                    {
                        // Otherwise the first hole from slot 16 is reused. If that hole lies below
                        // the new style's parent, the parent is moved down into it first, so the
                        // new style can still sit above its parent.
                        for (int i = 16; i < index; i++)
                        {
                            if (InnerList[i] != null)
                                continue;

                            // Example: parent at 40 and first hole at 20. Entries above 40 that
                            // point to 40 are repointed to 20, the parent is copied to 20, and the
                            // style goes to the next hole in 21-39 when more than one slot was
                            // freed, else to slot 40.
                            if (style.ParentXFIndex > i)
                            {
                                int c = style.ParentXFIndex;

                                for (int k = index - 1; k > c; k--)
                                {
                                    if ((InnerList[k] != null) && (InnerList[k].ParentXFIndex == c))
                                    {
                                        InnerList[k].ParentXFIndex = i;
                                    }
                                }

                                InnerList[i] = InnerList[c];
                                style.ParentXFIndex = i;

                                if (removed > 1)
                                {
                                    for (i = i + 1; i < c; i++)
                                    {
                                        if (InnerList[i] == null)
                                        {
                                            InnerList[i] = style;
                                            return i;
                                        }
                                    }
                                }

                                InnerList[c] = style;
                                return c;
                            }
                            InnerList[i] = style;
                            return i;
                        }
                    }
                }
            }

            InnerList.Add(style);
            return index;
        }

        /// <summary>
        /// Returns, per index, whether anything in the workbook uses that entry. It returns null
        /// when there are 16 entries or fewer, when only nulls lie above slot 15, or when every
        /// index is in use. Trailing nulls above the last real entry are removed from the list
        /// first, so the array length matches the trimmed count.
        /// </summary>
        internal BoolArray GetUsedFlagsOfStyles()
        {


            if (InnerList.Count <= 16)
            {
                return null;
            }

            BoolArray bArray = null;

            if (InnerList[InnerList.Count - 1] == null)
            {
                for (int i = InnerList.Count - 2; i > 15; i--)
                {
                    if (InnerList[i] != null)
                    {
                        // i becomes the count that keeps the highest non-null entry; everything
                        // from there on is null and is dropped.
                        i += 1;

                        bArray = BoolArray.CreateBoolArray(i);
                        InnerList.RemoveRange(i, InnerList.Count - i);
                        break;
                    }
                }
                if (bArray == null)
                {
                    return null;
                }
            }
            else
            {
                bArray = BoolArray.CreateBoolArray(InnerList.Count);
            }

            if (MarkUsedXfs(bArray))
                return null;

            return bArray;
        }

        /// <summary>
        /// Sets the flags for the 16 built-in slots, then for each XF index referenced by every
        /// sheet's default column, columns, rows and stored cells; index 0 is skipped because it is
        /// already set. Returns true as soon as no flag is false, meaning every index is in use, so
        /// callers can stop early.
        /// </summary>
        bool MarkUsedXfs(BoolArray flags)
        {
            flags.Fill(0, 16, true);

            for (int j = this.worksheets.Count - 1; j > -1; j--)
            {
                Cells cell = this.worksheets[j].Cells;
                ColumnCollection columns = cell.Columns;

                if ((columns.m_DefColInfo != null) && (columns.m_DefColInfo.XFIndex > 0))
                {
                    flags[columns.m_DefColInfo.XFIndex] = true;
                }

                for (int k = columns.Count - 1; k > -1; k--)
                {
                    int n = columns.GetColumnByIndex(k).XFIndex;
                    if (n > 0)
                        flags[n] = true;
                }
                // This check runs after the columns and again after the rows of each sheet, so the
                // row and cell walk is skipped once every entry is known to be used.
                if (!flags.ContainsFalse()) return true;
                Aspose.Cells.CellsSs.RowEnumerator rowEnumerator
                    = cell.Rows.CellsAccessor.GetRowEnumerator(-1, -1, false);
                while (rowEnumerator.MoveNext())
                {
                    AbstractRow rowData = rowEnumerator.CurrentRowData;
                    int i = rowData.RowXfIndex;
                    if (i > 0)
                        flags[i] = true;

                    if (rowData.Count <= 0) continue;

                    Aspose.Cells.CellsSs.IPositionEnumerator en = rowData.GetPositionEnumerator();
                    while (true)
                    {
                        // A negative position ends the walk over this row's cells.
                        int keyCol = en.MoveNext();
                        if (keyCol < 0) break;

                        i = rowData.GetXfIndexByPosition(keyCol);
                        if (i <= 0) continue;

                        flags[i] = true;
                    }
                }
                if (!flags.ContainsFalse()) return true;
            }

            return false;
        }

        /// <summary>
        /// Two-stage cleanup: CleanUpCellStyles first removes unused cell formats; then, if that
        /// did not free enough, named styles that no later entry uses as a parent are removed.
        /// threshold becomes the number of removals needed to bring the current count down to it.
        /// Example: 1000 entries and threshold 800 need 200, so 250 removals in the first stage end
        /// the call unless the strategy is RemoveAll.
        /// </summary>
        internal int CleanUp(int threshold, StyleCleanupStrategy strategy)
        {

            int removed = CleanUpCellStyles(threshold, strategy);

            int ceilingXF = InnerList.Count;
            threshold = ceilingXF - threshold;

            if (strategy != StyleCleanupStrategy.RemoveAll && removed >= threshold)
            {
                return removed;
            }

            bool goTop = true;

            // goTop stays true while walking down from the end. Nulls and unreferenced named
            // styles there are skipped and later cut off as a block instead of nulled, and the
            // first entry that must stay ends that phase.
            for (int i = ceilingXF - 1; i > 15; i--)
            {
                if (goTop)
                {
                    if (InnerList[i] == null)
                    {
                        continue;
                    }
                    if (!(string.IsNullOrEmpty(InnerList[i].Name)))
                    {
                        bool deleteCell = true;

                        // Only entries above i are checked for children, matching how cell formats
                        // are searched above their parents elsewhere in this class.
                        for (int j = i + 1; j < ceilingXF; j++)
                        {
                            if ((InnerList[j] != null) && (InnerList[j].ParentXFIndex == i))
                            {
                                deleteCell = false;
                                break;
                            }
                        }

                        if (deleteCell)
                        {
                            // Under RemoveLeast, each tail entry that will be cut off lowers the
                            // number still needed. Once enough is reached, the tail from i up is
                            // removed and the call returns.
                            if (strategy == StyleCleanupStrategy.RemoveLeast)
                            {
                                threshold--;
                                if (removed >= threshold)
                                {
                                    InnerList.RemoveRange(i, ceilingXF - i);
                                    return removed;
                                }
                            }
                            continue;
                        }
                    }
                    goTop = false;
                    if (i < InnerList.Count - 1)
                    {
                        // Cuts off everything above the first kept entry, which the goTop phase
                        // skipped.
                        int count = ceilingXF - i - 1;
                        InnerList.RemoveRange(i + 1, count);
                        ceilingXF -= count;
                    }
                }
                else if ((InnerList[i] != null) && !String.IsNullOrEmpty(InnerList[i].Name))
                {
                    bool deleteCell = true;

                    for (int j = i + 1; j < ceilingXF; j++)
                    {
                        if ((InnerList[j] != null) && (InnerList[j].ParentXFIndex == i))
                        {
                            deleteCell = false;
                            break;
                        }
                    }

                    // Below the kept top, an unreferenced named style is only nulled, which leaves
                    // a hole so later indexes do not move.
                    if (deleteCell)
                    {
                        removed++;
                        InnerList[i] = null;
                        if (strategy == StyleCleanupStrategy.RemoveLeast && removed >= threshold)
                        {
                            return removed;
                        }
                    }
                }
            }

            // Nothing above slot 15 needed keeping, so the list is cut back to the built-in block
            // and 0 is returned.
            if (goTop)
            {
                InnerList.RemoveRange(16, ceilingXF - 16);
                return 0;
            }

            return removed;
        }

        /// <summary>
        /// Removes cell formats that no column, row or cell references. The first pass trims
        /// trailing nulls, sizes typeMask to the highest remaining entry plus one, counts existing
        /// holes, and pre-marks holes and named styles so they are never candidates; MarkUsedXfs
        /// then marks what is in use. The second pass cuts unused entries at the top off the list
        /// and nulls unused ones below, so kept entries never change index. Early exits return the
        /// count of existing holes.
        /// </summary>
        int CleanUpCellStyles(int threshold, StyleCleanupStrategy strategy)
        {

            BoolArray typeMask = null;
            int removedCount = 0;
            bool goTop = true;

            const int builtinStylesCount = 16;

            for (int i = InnerList.Count - 1; i > builtinStylesCount - 1; i--)
            {
                if (goTop)
                {
                    if (InnerList[i] != null)
                    {
                        typeMask = BoolArray.CreateBoolArray(i + 1);
                        if (i < InnerList.Count - 1)
                        {
                            InnerList.RemoveRange(i + 1, InnerList.Count - i - 1);
                        }
                        goTop = false;

                        if (!String.IsNullOrEmpty(InnerList[i].Name))
                        {
                            typeMask[i] = true;
                        }
                    }
                }
                else if (InnerList[i] == null)
                {
                    removedCount++;
                    typeMask[i] = true;
                }
                else if (!String.IsNullOrEmpty(InnerList[i].Name))
                {
                    typeMask[i] = true;
                }
            }

            if (goTop)
            {
                if (InnerList.Count > 16)
                    InnerList.RemoveRange(16, InnerList.Count - 16);
                return 0;
            }

            // threshold now means the number of freed slots needed. Example: a mask of 40000 and
            // threshold 32768 need 7232, so 7232 or more existing holes end the call unless the
            // strategy is RemoveAll.
            threshold = typeMask.Length - threshold;
            if (strategy != StyleCleanupStrategy.RemoveAll && removedCount >= threshold)
            {
                return removedCount;
            }

            // If every entry is used, nothing can be removed, and the count of existing holes is
            // returned.
            if (MarkUsedXfs(typeMask))
                return removedCount;

            goTop = true;

            for (int i = typeMask.Length - 1; i > builtinStylesCount - 1; i--)
            {
                if (goTop)
                {
                    // Unused entries at the top are left for the block removal. Under RemoveLeast,
                    // each one lowers the number still needed, and once the holes already counted
                    // meet it, the tail from i up is cut and the call returns.
                    if (typeMask[i] == false)
                    {
                        if (strategy == StyleCleanupStrategy.RemoveLeast)
                        {
                            threshold--;
                            if (removedCount >= threshold)
                            {
                                InnerList.RemoveRange(i, typeMask.Length - i);
                                return removedCount;
                            }
                        }
                    }
                    else if (removedCount > 0 && InnerList[i] == null)
                    {
                        // A pre-existing hole at the top will be cut off as well, so it lowers
                        // both the number needed and the hole count.
                        threshold--;
                        removedCount--;
                        continue;
                    }
                    else
                    {
                        // First entry to keep: everything above it is removed, and the count
                        // restarts so that it now counts only entries nulled below.
                        if (i < typeMask.Length - 1)
                        {
                            InnerList.RemoveRange(i + 1, typeMask.Length - i - 1);
                        }
                        goTop = false;
                        removedCount = 0;
                    }
                }
                else if (typeMask[i] == false)
                {
                    // Unused cell formats below the kept top become holes; under RemoveLeast the
                    // walk stops once enough are freed.
                    removedCount++;
                    InnerList[i] = null;
                    if (strategy == StyleCleanupStrategy.RemoveLeast && removedCount >= threshold)
                    {
                        return removedCount;
                    }
                }
            }

            if (goTop)
            {
                InnerList.RemoveRange(16, typeMask.Length - 16);
                return 0;
            }

            return removedCount;
        }


        /// <summary>
        /// Closes holes above slot 15 and merges duplicate unnamed cell formats, returning a map
        /// from old index to new index. It returns null when no hole is found or when only nulls
        /// followed slot 15. Trailing nulls are cut first. Scanning upward, the first hole becomes
        /// the write position and is stored in map[0], so map[0] holds that index rather than a
        /// mapping for slot 0, and entries below it stay 0. Each later entry moves to the write
        /// position, and parent indexes are rewritten through the map.
        /// </summary>
        internal int[] Condense()
        {
            int[] map = null;
            int ceilingXF = InnerList.Count;

            if (InnerList[ceilingXF - 1] == null)
            {
                ceilingXF -= 2;
                for (; ceilingXF > 15; ceilingXF--)
                {
                    if (InnerList[ceilingXF] != null)
                        break;
                }
                ceilingXF += 1;

                InnerList.RemoveRange(ceilingXF, InnerList.Count - ceilingXF);

                if (ceilingXF < 17)
                    return null;
            }


            const int firstUserDefinedXF = 16;
            int spareIndex = -1;
            bool dirty = false;

            int finishSetThreshold = -1;
            int replaceParentXF = -1;

            Style style;

            int i = firstUserDefinedXF;
            while (i < ceilingXF)
            {
                if (InnerList[i] == null)
                {
                    if (!dirty)
                    {
                        dirty = true;
                        map = new int[ceilingXF];
                        map[0] = i;
                        spareIndex = i;
                        replaceParentXF = i;
                    }

                    i++;
                    continue;
                }

                style = InnerList[i];

                if (string.IsNullOrEmpty(style.Name))
                {
                    int parentXF = style.ParentXFIndex;

                    // A parent between the first hole and this entry has already moved, so the
                    // comparison uses its new index.
                    if (dirty && parentXF > replaceParentXF && parentXF < i)
                    {
                        parentXF = map[parentXF];
                    }

                    bool dulicated = false;

                    // Only the compacted region below the write position is searched, so a
                    // duplicate merges into the earlier copy and map[i] points there.
                    for (int j = spareIndex - 1; j > firstUserDefinedXF - 1; j--)
                    {
                        Style found = InnerList[j];
                        if (found.ParentXFIndex == parentXF
                            && string.IsNullOrEmpty(found.Name)
                            && style.IsEqual(found))
                        {
                            dulicated = true;
                            if (dirty)
                            {
                                map[i] = j;
                                break;
                            }
                            dirty = true;
                            map = new int[ceilingXF];
                            map[0] = i;
                            spareIndex = i;
                            replaceParentXF = i;

                            map[i] = j;
                            break;


                        }
                    }

                    if (dulicated)
                    {
                        i++;
                        continue;
                    }
                }

                if (dirty)
                {
                    map[i] = spareIndex;
                    InnerList[spareIndex] = style;
                    spareIndex++;

                    int tempParentXF = style.ParentXFIndex;

                    // Parents at or below the first hole keep their index. A parent below i has
                    // already moved and is rewritten now; a parent above i has not moved yet, so
                    // the new position of the first such entry is recorded for a fix-up pass after
                    // all moves.
                    if (tempParentXF > replaceParentXF)
                    {

                        if (tempParentXF < i)
                        {
                            style.ParentXFIndex = map[tempParentXF];
                        }
                        else if (finishSetThreshold < 0
                            && tempParentXF < map.Length)
                        {
                            finishSetThreshold = map[i];
                        }
                    }
                }
                i++;
            }




            // Drops the unused tail, then revisits entries from the recorded position whose parent
            // index lies above their own and maps that parent index.
            if (dirty)
            {
                InnerList.RemoveRange(spareIndex, InnerList.Count - spareIndex);
                if (finishSetThreshold > -1)
                {
                    for (i = finishSetThreshold; i < spareIndex; i++)
                    {
                        style = InnerList[i];
                        int parentXF = style.ParentXFIndex;
                        if (parentXF > i && parentXF < map.Length)
                        {
                            style.ParentXFIndex = map[parentXF];
                        }
                    }
                }
            }

            return map;
        }

        /// <summary>
        /// Packs the top border into bits 0x0C and the bottom border into bits 0x03. A side gets 12
        /// or 3 when RowProperties.IsThickTopBorder holds for it, else 8 or 2 when
        /// IsThickOrMediumBottomBorder holds. Example: a top passing the first test and a bottom
        /// passing only the second give 12 | 2 = 14. A style without internal borders gives 0.
        /// </summary>
        internal static byte BuildBorderFlag(Style style)
        {
            BorderCollection borders = style.GetInternalBorders();

            if (borders == null) return 0;

            byte flag = 0;

            CellBorderType borderType = borders[BorderType.TopBorder].LineStyle;

            if (RowProperties.IsThickTopBorder(borderType))
            {
                flag |= 12;
            }
            else if (RowProperties.IsThickOrMediumBottomBorder(borderType))
            {
                flag |= 8;
            }

            borderType = style.Borders[BorderType.BottomBorder].LineStyle;
            if (RowProperties.IsThickTopBorder(borderType))
            {
                flag |= 3;
            }
            else if (RowProperties.IsThickOrMediumBottomBorder(borderType))
            {
                flag |= 2;
            }


            return flag;
        }

        /// <summary>
        /// Computes BuildBorderFlag for slot 15 and above. When every flag equals the last entry's
        /// flag, the result is null for 0, or a one-element array holding that flag. Otherwise the
        /// result is an array indexed by XF, with a flag for each slot from 15 up and 0 below. Null
        /// is also returned for fewer than 16 entries.
        /// </summary>
        internal byte[] CheckRowBorder()
        {
            if (InnerList.Count < 16) return null;

            bool initiated = false;
            byte[] map = null;
            byte lastFlag = BuildBorderFlag(InnerList[InnerList.Count - 1]);

            for (int i = InnerList.Count - 2; i > 14; i--)
            {
                if (initiated)
                {
                    map[i] = BuildBorderFlag(InnerList[i]);
                    continue;
                }

                byte flag = BuildBorderFlag(InnerList[i]);
                if (flag != lastFlag)
                {
                    initiated = true;
                    map = new byte[InnerList.Count];

                    // Every slot above i shares lastFlag because no difference was found there, so
                    // those slots are filled in one step.
                    Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(map, i + 1, map.Length, lastFlag);
                    map[i] = flag;
                }
            }

            if (initiated)
            {
                return map;
            }

            if (lastFlag == 0)
                return null;

            return new byte[] { lastFlag };

        }
	    }
}
