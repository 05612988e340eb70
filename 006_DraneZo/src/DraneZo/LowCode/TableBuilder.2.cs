/*
 * Fluent builder for one table: it collects row builders and the page where the table goes. It
 * forwards InsertPageAfter, InsertPageBefore and AddTable to the owning TableOptions, so a call
 * chain can start the next table without going back to the options object.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
	public class TableBuilder
	{
		/// <summary>
		/// Row and cell builders derive from this class and pass through the copy constructor, so
		/// they share this list with their table.
		/// </summary>
		private readonly List<TableRowBuilder> rows = new List<TableRowBuilder>();

		internal readonly TableOptions tableOptions;

		private int? insertPage;

		private bool insertAfter;

		internal TableBuilder(TableBuilder builder)
		{
			this.tableOptions = builder.tableOptions;
			// The list reference is copied, not its contents, so rows added through either
			// instance end up in one list.
			this.rows = builder.rows;
		}

		internal TableBuilder(TableOptions options)
		{
			this.tableOptions = options;
		}

		/// <summary>
		/// This changes the options' settings for tables added later; the position already given to
		/// this table is kept.
		/// </summary>
		public TableOptions InsertPageAfter(int page)
		{
			return this.tableOptions.InsertPageAfter(page);
		}

		public TableOptions InsertPageBefore(int page)
		{
			return this.tableOptions.InsertPageBefore(page);
		}

		public TableBuilder AddTable()
		{
			return this.tableOptions.AddTable();
		}

		public virtual TableRowBuilder AddRow()
		{
			TableRowBuilder tableRowBuilder = new TableRowBuilder(this);
			this.rows.Add(tableRowBuilder);
			return tableRowBuilder;
		}

		internal IEnumerable<TableRowBuilder> GetRows()
		{
			return this.rows;
		}

		internal int? GetInsertPage()
		{
			// Null means the table is appended after the last page of the document.
			return this.insertPage;
		}

		internal void SetInsertPage(int? value)
		{
			this.insertPage = value;
		}

		internal bool IsInsertBefore()
		{
			// The stored flag is set by TableOptions.AddTable from its insertAfter value; when it
			// is true, AddTables adds 1 to the target page.
			return this.insertAfter;
		}

		internal void SetInsertBefore(bool value)
		{
			this.insertAfter = value;
		}

		public static implicit operator TableOptions(TableBuilder builder)
		{
			return builder.tableOptions;
		}
	}
}
