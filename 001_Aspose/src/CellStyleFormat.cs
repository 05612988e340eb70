/*
 * Pairs a named table style with an EntryCollection4 of style overrides keyed by PeriodType, and
 * keeps the owning TimelineCollection2. Both constructors look the style up by name and call
 * cigl(false) and cigk(false) on it. The indexer and GetStyleFor return null when the element or
 * override is absent.
 */
using Aspose.Cells.Tables;
using Aspose.Cells;

internal sealed class CellStyleFormat
{
    [FieldFlag]
    private Aspose.Cells.Tables.TableStyle tableStyle;

    private EntryCollection4 overrides;

    [FieldFlag]
    private TimelineCollection2 owner;

    internal CellStyleFormat(Aspose.Cells.Tables.TableStyleCollection tableStyles, string name, TimelineCollection2 owner)
    {
        int index = tableStyles.cigq(name);
        tableStyle = tableStyles[index];
        tableStyle.cigl(false);
        tableStyle.cigk(false);
        this.owner = owner;
        overrides = new EntryCollection4(this);
    }

    /// <summary>
    /// Takes the style from the owner's GetWorksheets().TableStyles, so owner is assigned before
    /// the lookup.
    /// </summary>
    internal CellStyleFormat(string name, TimelineCollection2 owner)
    {
        this.owner = owner;
        overrides = new EntryCollection4(this);
        tableStyle = this.owner.GetWorksheets().TableStyles[name];
        tableStyle.cigl(false);
        tableStyle.cigk(false);
    }

    /// <summary>
    /// Copies the source's table style through cigk with the copy options, then copies the source's
    /// overrides into this instance's collection.
    /// </summary>
    internal void CopyStyleFrom(CellStyleFormat source, CopyOptions copyOptions)
    {
        tableStyle.cigk(source.GetTableStyle(), copyOptions);
        overrides.CopyFrom(source.GetOverrides());
    }

    internal TimelineCollection2 GetOwner()
    {
        return owner;
    }

    public EntryCollection4 GetOverrides()
    {
        return overrides;
    }

    internal string GetName()
    {
        return tableStyle.Name;
    }

    internal Aspose.Cells.Tables.TableStyle GetTableStyle()
    {
        return tableStyle;
    }

    internal Aspose.Cells.Style this[Aspose.Cells.Tables.TableStyleElementType type]
    {
        get
		{
            Aspose.Cells.Tables.TableStyleElement element = tableStyle.TableStyleElements[type];
            if (element != null)
            {
                return element.GetElementStyle();
            }
            return null;
        }
    }

    internal Aspose.Cells.Style GetStyleFor(PeriodType periodType)
	{
        StyleItem item = GetOverrides().FindByKey(periodType);
        if (item != null)
        {
            return item.awww();
        }
        return null;
    }

    internal void SetElementStyle(Aspose.Cells.Tables.TableStyleElementType type, int subscript, Aspose.Cells.Style style)
    {
        tableStyle.cigk(type, subscript, style);
    }

    /// <summary>
    /// Recreates the override collection if it is null, then adds a new StyleItem keyed by
    /// periodType that holds the style; GetStyleFor finds items again through FindByKey.
    /// </summary>
    internal void SetStyleFor(PeriodType periodType, Aspose.Cells.Style style)
    {
        if (overrides == null)
        {
            overrides = new EntryCollection4(this);
        }
        StyleItem item = new StyleItem(overrides, periodType);
        item.awww(style);
        overrides.AddItem(item);
    }
}
