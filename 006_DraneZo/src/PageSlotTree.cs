/*
 * Builds a table of indexed slots for a page element when its content is emitted. EmitEnd runs
 * three steps in order: LoadBindings, then BuildSlots, then AdjustObjects. BuildSlots fills
 * Entries from "table" children, one entry per declared column or row, and reorders them by their
 * zorder attribute. When there are no tables, it adds placeholder entries from the row with the
 * most cells. It then emits each entry and copies it into Slots under the same integer key.
 * PropagateValues later walks Slots by index and hands each entry the Range extent.
 */
using System;
using System.Collections;

internal sealed class PageSlotTree : ReportElement
{
    public int ItemCount;
    public bool IsTopLevel = false;

    private int kind;
    public int PageIndex;
    public NullHandler2 Handler = null;
    public TextRangeProperty Range;
    public bool IsSkipped = false;
    public int Level = 0;
    public bool IsArtifact = false;
    public int Width;
    public Hashtable Slots = new Hashtable();
    public Hashtable Entries = new Hashtable();
    public Hashtable Extras = new Hashtable();
    public int Rotation;
    public HeaderInfo Header = null;

    public int Column;
    public int Row;
    public string LayerName;
    public int Priority;
    private int reserved;
    private int id;

    /// <summary>
    /// Resets the flags and counters to their defaults and gives the element a fresh Slots table.
    /// </summary>
    public PageSlotTree(ReportElement parentNode, StringTable10 pgStream, string eleName) : 
        base(parentNode, pgStream, eleName)
    {
        Level = 0;
        IsSkipped = false;
        ItemCount = 0;
        Handler = null;
        Header = null;
        IsTopLevel = false;
        IsArtifact = false;
        Slots = new Hashtable();
    }

    /// <summary>
    /// Range must be set before this is called, since the call goes straight to it.
    /// </summary>
    public int GetSpanLength()
    {
        return Range.GetSpanLength();
    }

    public override void EmitEnd()
    {
        LoadBindings(this);

        BuildSlots();

        AdjustObjects();
    }

    private void BuildSlots()
    {
        ReportElement currRegion = null;

        int c = 0;

        // With no children, Entries and Slots keep whatever they held before.
        if (Children.Count > 0)
        {
            Entries.Clear();
            foreach (ReportElement nTemp in Children)
            {
                if (nTemp.ElementName().Equals("table"))
                {
                    currRegion = nTemp;

                    // num_columns takes precedence over num_rows; a table with neither still adds
                    // one entry. With num_columns "3", keys c, c+1 and c+2 all map to the same
                    // table element.
                    if (currRegion.Attributes.Contains("num_columns"))
                    {
                        int columnCount = Convert.ToInt32(currRegion.Attributes["num_columns"]);
                        for (int p = 0; p < columnCount; p++)
                        {
                            Entries.Add(c, (object)currRegion);
                            c = c + 1;
                        }
                    }
                    else if (currRegion.Attributes.Contains("num_rows"))
                    {
                        int intRowCount = Convert.ToInt32(currRegion.Attributes["num_rows"]);
                        for (int p = 0; p < intRowCount; p++)
                        {
                            Entries.Add(c, (object)currRegion);
                            c = c + 1;
                        }

                    }
                    else
                    {

                        Entries.Add(c, (object)currRegion);
                        c = c + 1;
                    }

                }
            }
            // Entries.Count is read again on each pass, so a key added by the swap below extends
            // the loop.
            for (int i = 0; i < Entries.Count; i++)
            {
                if ((Entries[i] as IndexedEntry4).Attributes.ContainsKey("zorder"))
                {
                    // zorder is one-based; zorder "3" gives nz 2, so the entry at key i swaps with
                    // the entry at key 2.
                    int nz = System.Convert.ToInt32(System.Convert.ToString((Entries[i] as IndexedEntry4).Attributes["zorder"])) - 1;
                    if (nz != i)
                    {
                        IndexedEntry4 temp = (Entries[i] as IndexedEntry4);
                        // A Hashtable lookup of a key that isn't present returns null, and then an
                        // empty IndexedEntry4 fills position i.
                        if (Entries[nz] != null)
                            Entries[i] = Entries[nz];
                        else
                            Entries[i] = new IndexedEntry4(this, new StringTable10(), string.Empty);
                        Entries[nz] = temp;
                    }
                }
            }

            Hashtable cellListTable = new Hashtable();

            int maxTableCellCount = 0;

            // Placeholder slots are built only when no table child produced an entry.
            if (Entries.Count == 0)
            {
                MarkupLoader.CollectChildrenOfType(this, "row", new Hashtable(), out cellListTable);
                int maxCells = 0;
                ReportElement tableRow = null;
                foreach (DictionaryEntry de in cellListTable)
                {
                    maxTableCellCount = 0;
                    foreach (ReportElement cell in (de.Value as ReportElement).Children)
                    {
                        if (cell.ElementName().Equals("cell"))
                        {
                            LayoutCalculator2 rightCell = cell as LayoutCalculator2;
                            if (rightCell != null)
                            {
                                // A cell with width "auto" stops the count without being counted.
                                if (rightCell.Styles.ContainsKey("width") && (rightCell.Styles["width"] as WildcardRule).Value == "auto")
                                    break;
                                maxTableCellCount = maxTableCellCount + 1;
                                // A cell with height "auto" is counted and then stops the count.
                                if (rightCell.Styles.ContainsKey("height") && (rightCell.Styles["height"] as AttributeValue).Value == "auto")
                                    break;
                            }
                        }
                    }
                    // Only a strictly larger count replaces the chosen row, so on a tie the first
                    // row found is kept. If no row counts above zero, tableRow stays null and no
                    // placeholder slots are added.
                    if (maxTableCellCount > maxCells)
                    {
                        maxCells = maxTableCellCount;
                        tableRow = de.Value as ReportElement;
                    }
                }
                maxTableCellCount = maxCells;
                // Adds one empty entry per "cell" child of the chosen row, using keys that
                // continue after the existing ones.
                if (tableRow != null) foreach (ReportElement cell in tableRow.Children)
                {
                    if (cell.ElementName().Equals("cell"))
                        Entries.Add(Entries.Count, (object)new IndexedEntry4(this, new StringTable10(), string.Empty));
                }
            }
            // Slots is rebuilt from scratch, so its keys are exactly the integer keys in Entries.
            Slots.Clear();
            foreach (DictionaryEntry de in Entries)
            {
                (de.Value as IndexedEntry4).EmitEnd();
                Slots.Add(de.Key, de.Value);
            }
        }
    }

    private void AdjustObjects()
    {
    }

    public override void SetPainter(LayoutNode6 pdfPageEditor)
    {
        Painter = pdfPageEditor;
    }

    /// <summary>
    /// Returns the initial X of Range, or 0 when no Range is set.
    /// </summary>
    public override int Depth2()
    {
        if (this.Range != null)
        {
            return this.Range.GetInitialX();
        }
        return 0;
    }

    public override string ElementName()
    {
        return "Document";
    }

    public void PropagateValues()
    {
        for (int i = 0; i < this.Slots.Count; i++)
        {
            // The loop expects Slots keys to be the integers 0 through Count-1, as BuildSlots
            // assigns them; a missing key yields null.
            IndexedEntry4 ntemp = (IndexedEntry4)this.Slots[i];

            // A null slot is skipped; any other slot needs Range to be set.
            if(ntemp != null) ntemp.ApplyIndexToOwner(this.Range.GetExtent());

        }
    }
}
