using System.Collections.Generic;

namespace DraneZo.LowCode
{
	/// <summary>Represents a fluent interface for building <see cref="BaseParagraph" />.</summary>
	public class TableBuilder
	{
		/// <summary>
		/// Shared with row and cell builders made from this one, so rows they add land in this same
		/// table.
		/// </summary>
		private readonly List<TableRowBuilder> rows;
		internal readonly TableOptions options;
		/// <summary>
		/// Null means the table is appended after the last page of the document.
		/// </summary>
		private int? page;
		private bool insertAfter;

		internal TableBuilder(TableOptions parent)
		{
			this.options = parent;
			rows = new List<TableRowBuilder>();
		}

		/// <summary>
		/// Copies only options and the rows list. The page and the before/after flag are left at
		/// their defaults, so only builders created by TableOptions.AddTable carry a position.
		/// </summary>
		internal TableBuilder(TableBuilder builder)
		{
			options = builder.options;
			rows = builder.rows;
		}

		internal IEnumerable<TableRowBuilder> GetRows() => rows;
		internal int? GetInsertPage() => page;
		internal void SetInsertPage(int? page) => this.page = page;
		internal bool GetInsertAfter() => insertAfter;
		internal void SetInsertAfter(bool insertAfter) => this.insertAfter = insertAfter;

		/// <summary>
		/// Adds new <see cref="TableRowBuilder" />.
		/// </summary>
		/// <returns>The <see cref="TableRowBuilder" />.</returns>
		public virtual TableRowBuilder AddRow()
		{
			// Rows are rendered in the order they are added.
			var row = new TableRowBuilder(this);
			rows.Add(row);
			return row;
		}

		/// <summary>Sets <see cref="TableOptions" /> to a specified page.</summary>
		/// <param name="page">Page of the Table.</param>
		/// <returns>The <see cref="TableOptions" />.</returns>
		public TableOptions InsertPageAfter(int page) => options.InsertPageAfter(page);

		/// <summary>Sets <see cref="TableOptions" /> to a specified page.</summary>
		/// <param name="page">Page of the Table.</param>
		/// <returns>The <see cref="TableOptions" />.</returns>
		public TableOptions InsertPageBefore(int page) => options.InsertPageBefore(page);
		
		/// <summary>Adds a table</summary>
		public TableBuilder AddTable() => options.AddTable();
		
		/// <summary>Sets the TableOptions.</summary>
		/// <param name="builder">Collection of tables.</param>
		public static implicit operator TableOptions(TableBuilder builder) => builder.options;
	}
}
