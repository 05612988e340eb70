/*
 * Gathers the fill, border, cell-format and named-style entries for a workbook export,
 * deduplicating fills and borders by value. Build seeds two default fills and one empty border,
 * then adds style 0, style 15 and the remaining styles in index order. Each style becomes a
 * FormatState in either styleXfEntries or xfEntries, depending on chyx(). The index maps let
 * callers turn a workbook style index into the position of its entry.
 */
using System;
using System.Collections;

#region StylesData
internal sealed class SharedStringTable2
{
    [FieldFlag]
	private ExportContext7 hostInt;

	/// <summary>
	/// Holds FillDefinition objects; the list index of each entry is its fill id.
	/// </summary>
	internal ArrayList fontEntries = new ArrayList();
	internal ArrayList borderEntries = new ArrayList();
	internal ArrayList styleXfEntries = new ArrayList();
	internal ArrayList xfEntries = new ArrayList();
	internal ArrayList namedStyles = new ArrayList();
	internal Hashtable xfIndexMap = new Hashtable();
    internal Hashtable styleXfIndexMap = new Hashtable();

	public SharedStringTable2()
	{
	}

	internal static SharedStringTable2 Build(ExportContext7 context)
	{
		SharedStringTable2 stylesData = new SharedStringTable2();
		stylesData.hostInt = context;
		stylesData.AddDefaultFonts();
		stylesData.AddDefaultBorders();
		StyleTable workbook = context.camw.Worksheets.cjfi();
		Aspose.Cells.Style normal = workbook.yan(0);
		normal.chyq(false);
		stylesData.AddStyle(normal, 0, normal);
		Aspose.Cells.Style df = workbook.yan(15);
        df.chyq(true);
		stylesData.AddStyle(df, 15, normal);
        int num = workbook.yao();
		// Indices 0 and 15 were already added above and are skipped here, since the loop starts at
		// 1 and continues past 15, so each style index is added once.
		for (int i = 1; i < num; i++)
		{
			if (i == 15)
			{
				continue;
			}
			Aspose.Cells.Style cst = workbook.yan(i);
			stylesData.AddStyle(cst, i, normal);
		}
		return stylesData;
	}

    internal void AddDefaultFonts()
    {
		FillDefinition fill = new FillDefinition();
        fill.SolidFill = new StyleSnapshot();
        fill.SolidFill.Pattern = StringTable.xjd(-301365065);
        // The two default fills take ids 0 and 1, so GetFillId hands out new ids from 2 on.
        fill.FillId = fontEntries.Add(fill);
        FillDefinition fill2 = new FillDefinition();
        fill2.SolidFill = new StyleSnapshot();
        fill2.SolidFill.Pattern = StringTable.xjd(-301359967);
        fill2.FillId = fontEntries.Add(fill2);
    }

    internal void AddDefaultBorders()
    {
        BorderDefinition border = new BorderDefinition();
        border.accc = new FontSchemeDefinition();
        border.acce = new FontSchemeDefinition();
        border.TopBorder = new FontSchemeDefinition();
        border.accd = new FontSchemeDefinition();
        border.DiagonalBorder = new FontSchemeDefinition();
        border.acca = borderEntries.Add(border);
    }

    internal void AddStyle(Aspose.Cells.Style st, int index, Aspose.Cells.Style currentST)
    {
        FormatState format = new FormatState();
        format.CellStyle = st;
        format.IsLocked = st.chyx();
        format.HasBorder = st.IsNumberFormatApplied;
        format.HasFill = st.IsFontApplied;
        format.HasNumberFormat = st.IsFillApplied;
        format.HasAlignment = st.IsBorderApplied;
        format.HasProtection = st.IsAlignmentApplied;
        format.HasFont = st.IsProtectionApplied;
        format.Top = (short)st.chza();
        if (st.chzd() != null)
            format.Left = (short)st.Font.cfev();
        // Fill and border ids stay at their default of 0 when the style has no pattern, gradient
        // or border data.
        if (st.Pattern != 0 || st.IsGradient)
            format.Bottom = this.GetFillId(st);
        if (st.chyu() != null)
            format.byxs = this.GetBorderId(st);
        format.Pattern = AlignmentSettings2.Capture(st, currentST);
        format.Shading = FontFamilyInfo.FromStyle(st);
        format.Level = (short)index;
        format.IsHidden = st.QuotePrefix;
        format.TypeId = st.chyp;
        // Styles for which chyx() is false are style entries, stored only when they have a name;
        // all other styles are cell formats kept in xfEntries.
        if (!st.chyx())
        {
            if (!string.IsNullOrEmpty(st.Name))
            {
                int num = this.styleXfEntries.Add(format);
                format.Index = num;
                this.styleXfIndexMap.Add(index, num);
                if (index == 0)
                {
                    this.AddNamedStyle(st, StringTable.xjd(-301362751), format.Index);
                }
                else if (st.Name != null)
                {
                    this.AddNamedStyle(st, st.Name, format.Index);
                }
            }
        }
        else
        {
            // A nonzero parent index is translated to that parent's position in styleXfEntries,
            // which works only if the parent was added earlier.
            if (st.chyb != 0 && this.styleXfIndexMap.ContainsKey(st.chyb))
                format.byxt = ValueConverter.Int32ToInt16((int)this.styleXfIndexMap[st.chyb]);
            int num = this.xfEntries.Add(format);
            format.Index = num;
            // With canr set, the converted index is stored, and the index-15 alias for key 0 is
            // not created.
            if (this.hostInt.canr)
            {
                this.xfIndexMap.Add(index, EnumStringConverter.adba(num));
                return;
            }
            // Hashtable.Add throws on an existing key, so each style index must reach here only
            // once; for index 15, key 0 is also pointed at the same entry.
            this.xfIndexMap.Add(index, num);
            if (index == 15)
                this.xfIndexMap.Add(0, num);
        }
    }

    internal void AddNamedStyle(Aspose.Cells.Style st, string name, int favorite)
    {
        ScanState entry = new ScanState();
        entry.Text = name;
        entry.StartIndex = favorite;
        entry.IsMarked = st.chzh();
        entry.EndIndex = st.chxy;
        this.namedStyles.Add(entry);
    }

    internal object GetXfIndex(int normalID)
    {
        // A negative or unmapped id falls back to the entry for index 15, which is null if 15 was
        // never mapped.
        if (normalID > -1)
        {
            object style = this.xfIndexMap[normalID];
            if (style != null)
            {
                return style;
            }
        }
        return this.xfIndexMap[15];
    }

    private short GetFillId(Aspose.Cells.Style st)
    {
        if (st.Pattern == 0 && !st.IsGradient)
        {
            return 0;
        }
        FillDefinition xst = FillDefinition.CreateFromStyle(st, false);
        // Linear search using FillDefinition.AreEqual. A new fill is appended and takes its list
        // index as its id, so the first fill beyond the two defaults receives 2.
        for (int i = 0; i < this.fontEntries.Count; i++)
        {
            FillDefinition s = (FillDefinition)this.fontEntries[i];
			if (FillDefinition.AreEqual(xst, s))
			{
				return (short)s.FillId;
			}
        }
        int id = this.fontEntries.Add(xst);
        xst.FillId = id;
        return (short)id;
    }

    private short GetBorderId(Aspose.Cells.Style cst)
    {
        if (!cst.HasBorders)
        {
            return 0;
        }
        BorderDefinition border = BorderDefinition.CreateFromStyle(cst);
        for (int i = 0; i < this.borderEntries.Count; i++)
        {
            BorderDefinition b = (BorderDefinition)this.borderEntries[i];
            if (BorderDefinition.AreEqual(border, b))
            {
                return (short)b.acca;
            }
        }
        int id = this.borderEntries.Add(border);
        border.acca = id;
        return (short)id;
    }
}
#endregion
