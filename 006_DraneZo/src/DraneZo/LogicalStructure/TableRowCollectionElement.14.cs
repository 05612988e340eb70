namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Row Element in Table. Base class for THead and TBody
	/// </summary>
	public abstract class TableRowCollectionElement : TableChildElement
	{
		/// <summary>
		/// Creates the TR(table row) element.
		/// </summary>
		/// <returns></returns>
		public virtual TableTRElement CreateTR()
		{
			// The row is created through this element's tagged content, then appended to this
			// group and returned.
			TableTRElement element = GetTaggedContent().CreateTableTRElement();
			return AppendChild(element, true) as TableTRElement;
		}
	}
}
