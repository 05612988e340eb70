using System.Collections.Generic;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents the options of table generator
	/// </summary>
	public sealed class TableOptions : PdfGeneratorOptions
	{
		private readonly List<TableBuilder> tables;
		private int? page;
		/// <summary>
		/// With page still null this flag has no effect, and tables are appended at the end.
		/// </summary>
		private bool insertAfter = true;

		public TableOptions() => tables = new List<TableBuilder>();
		internal IEnumerable<TableBuilder> GetBuilders() => tables;

		/// <summary>
		/// Sets where tables should be inserted. The Table will be inserted after the specified page in the document.
		/// </summary>
		/// <param name="page">Page of the Table.</param>
		/// <returns>The <see cref="TableOptions"/>.</returns>
		public TableOptions InsertPageAfter(int page)
		{
			// The position applies only to tables added afterwards.
			// InsertPageAfter(2).AddTable().AddTable() puts both tables after page 2, while tables
			// added earlier keep their own position.
			insertAfter = true;
			this.page = page;
			return this;
		}

		/// <summary>
		/// Sets where tables should be inserted. The Table will be inserted before the specified page in the document.
		/// </summary>
		/// <param name="page">Page of the Table.</param>
		/// <returns>The <see cref="TableOptions"/>.</returns>
		public TableOptions InsertPageBefore(int page)
		{
			insertAfter = false;
			this.page = page;
			return this;
		}
		
		/// <summary>
		/// Adds a <see cref="TableBuilder"/> to a collection of builders that represents tables in the PDF file.
		/// </summary>
		/// <returns>The <see cref="TableBuilder"/>.</returns>
		public TableBuilder AddTable()
		{
			// Each builder takes a copy of the current page and flag, so later position calls do
			// not move it.
			var builder = new TableBuilder(this);
			builder.SetInsertPage(page);
			builder.SetInsertAfter(insertAfter);
			tables.Add(builder);
			return builder;
		}
		
		/// <summary>
		/// Creates the new <see cref="TableOptions"/>.
		/// </summary>
		/// <returns>Options of table generator.</returns>
		public static TableOptions Create() => new TableOptions();
	}
}
