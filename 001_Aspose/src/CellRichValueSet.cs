/*
 * Holds a rich value as an array of eig pairs plus a kind, which defaults to Entity. Each pair
 * links a TypedValue key from a list reached through the worksheets collection with a string
 * value. LoadFromData fills the pairs by position from a CellRecord2, and GetText finds a value by
 * matching key text. TextValue wraps the value of one fixed key as a Text record.
 */
using System.Diagnostics;

internal class CellRichValueSet : Aspose.Cells.CellRichValue
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal eig[] entries;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string displayText;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RichValueKind kind;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlagAttribute]
    internal Aspose.Cells.WorksheetCollection worksheets;
    internal CellRichValueSet(Aspose.Cells.WorksheetCollection wss)
    {
        this.worksheets = wss;
        kind = RichValueKind.Entity;
    }
    internal CellRichValueSet(Aspose.Cells.WorksheetCollection wss, RichValueKind plat)
    {
        this.worksheets = wss;
        this.kind = plat;
    }
    internal override CellRecord4 TextValue()
    {
        // Returns null when no entry has that key, so the caller gets no record rather than an
        // empty one.
        string srcName = this.GetText(StringTable.xjd(-301254236));
        if (srcName != null)
        {
            return new CellRecord4() { bwad = ValueKind5.Text, bwae = srcName };
        }
        return null;
    }
    /// <summary>
    /// Scans in order and returns the first entry whose key text equals str exactly, using ordinal,
    /// case-sensitive string equality. Entries must already be loaded.
    /// </summary>
    internal override eig FindEntry(string str)
    {
        foreach (eig kvp in this.entries)
        {

            if (kvp.arik.Text == str)
            {
                return kvp;
            }
        }
        return null;
    }
    internal override string GetText(string pourceType)
    {
        eig kvp = FindEntry(pourceType);
        if (kvp != null)
        {
            return kvp.aril;
        }
        return null;
    }
    internal override RichValueKind Kind()
    {
        return this.kind;
    }
    internal virtual void CopyFrom(CellRichValueSet bac, Aspose.Cells.WorksheetCollection wss)
    {
        // The entries array is shared with bac, not copied, so a change to an element shows in
        // both objects.
        this.entries = bac.entries;
        this.displayText = bac.displayText;
        this.kind = bac.kind;
    }
    internal override CellRecord2 GetStyle(ExportContext5 context, IBookSource cur)
    {
        return null;
    }
    internal virtual void LoadFromData(CellRecord2 bandSet)
    {
        // Key i of the looked-up list is paired with azih[i], so that list must hold at least as
        // many entries as azih.
        ExportContext5 areaset = worksheets.cjgo().btbq().bqhr()[bandSet.azig];
        this.entries = new eig[bandSet.azih.Length];
        for (int i = 0; i < this.entries.Length; i++)
        {
            TypedValue origin = areaset.EnsureEntries()[i];
            eig kvp = new eig();
            kvp.arik = origin;
            kvp.aril = bandSet.azih[i];
            this.entries[i] = kvp;
        }
    }
}
