namespace DraneZo.LogicalStructure;

/// <summary> Represents a group of rows. </summary>
public abstract class TableRowCollectionElement : TableChildElement
{
    /// <summary> Create table row. </summary>
    /// <returns> Created table row. </returns>
    public virtual TableTRElement CreateTR()
	{
		// Virtual so a row group type can change how its rows are created. The "as" cast yields
		// null instead of throwing on a type mismatch.
		TableTRElement tableTRElement = GetTaggedContent().CreateTableTRElement();
		return AppendChild(tableTRElement, true) as TableTRElement;
	}
}
