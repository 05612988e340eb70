/*
 * Holds the table builders for TableGenerator together with the current insert position.
 * InsertPageAfter and InsertPageBefore change that position, and AddTable copies it into each new
 * builder, so each table keeps the position in force when it was added.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
	public sealed class TableOptions : PdfGeneratorOptions
	{
		private readonly List<TableBuilder> tableBuilders = new List<TableBuilder>();

		/// <summary>
		/// Null by default, so tables added before any InsertPage call are appended at the end of
		/// the document.
		/// </summary>
		private int? insertPage;

		private bool insertAfter = true;

		internal IEnumerable<TableBuilder> GetTableBuilders()
		{
			return this.tableBuilders;
		}

		public TableOptions InsertPageAfter(int page)
		{
			this.insertAfter = true;
			this.insertPage = new int?(page);
			return this;
		}

		public TableOptions InsertPageBefore(int page)
		{
			this.insertAfter = false;
			this.insertPage = new int?(page);
			return this;
		}

		public TableBuilder AddTable()
		{
			TableBuilder tableBuilder = new TableBuilder(this);
			tableBuilder.SetInsertPage(this.insertPage);
			// Example: InsertPageBefore(2).AddTable() gives a builder with page 2 and the flag
			// false, so AddTables puts the first such table at page 2 (2+0+0).
			tableBuilder.SetInsertBefore(this.insertAfter);
			this.tableBuilders.Add(tableBuilder);
			return tableBuilder;
		}

		public static TableOptions Create()
		{
			return new TableOptions();
		}

		public TableOptions()
		{
		}
	}
}
