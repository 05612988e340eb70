namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Provides common methods and properties for classes that derive from <see cref="T:DraneZo.LogicalStructure.TableElement" />.
	/// </summary>
	public abstract class TableRowCollectionElement : TableChildElement
	{
		/// <summary>
		/// Creates the <see cref="T:DraneZo.LogicalStructure.TableTRElement" /> and adds the element to the table.
		/// </summary>
		/// <returns>The <see cref="T:DraneZo.LogicalStructure.TableTRElement" />.</returns>
		public virtual TableTRElement CreateTR()
		{
			// Each call creates and appends a new row. It is virtual so derived row groups can
			// change how rows are made.
			TableTRElement element = hbso().CreateTableTRElement();
			return AppendChild(element) as TableTRElement;
		}
	}
}
