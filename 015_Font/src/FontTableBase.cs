/*
 * Abstract base for font tables that carries units per em, a feature index, a script index and a
 * loaded flag. Subclasses fill these in from ParseTable, and the getters return them unchanged.
 */
using Aspose.Font.TtfTables;

internal abstract class FontTableBase : Aspose.Font.TtfTables.TtfTableBase, IFontTable
{
    #region Fields

    protected float unitsPerEm;
    protected TableRegistry featureIndex;
    protected TagEntryCollection scriptIndex;
    protected bool loaded;

    #endregion

    /// <summary>
    /// Receives the table's format number and a reader positioned for the subclass to parse.
    /// </summary>
    internal abstract void ParseTable(ushort format, BinaryFontReader reader);

    #region Methods

    public float GetUnitsPerEm()
    {
        return this.unitsPerEm;
    }

    public TableRegistry GetFeatureIndex()
    {
        return this.featureIndex;
    }

    public TagEntryCollection GetScriptIndex()
    {
        return this.scriptIndex;
    }

    public bool IsLoaded()
    {
        return this.loaded;
    }

    #endregion
}
