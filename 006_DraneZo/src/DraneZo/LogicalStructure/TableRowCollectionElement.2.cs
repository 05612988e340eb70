namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents the common element of the table sections (head, body, foot).
	/// </summary>
	public abstract class TableRowCollectionElement : TableChildElement
	{
		/// <summary>
		/// Creates an table row in the table row collection. You should add the MCR elements to the created row manualy if IsModelFull is false.
		/// </summary>
		/// <returns>Created row.</returns>
		public virtual TableTRElement CreateTR()
		{
			// The container creates the row, which is appended to this section. The method is
			// virtual so that a section can change how rows are made.
			var x = GetContainer().CreateTableTRElement();
			return AppendChild(x, true) as TableTRElement;
		}
	}
}
