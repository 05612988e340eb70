using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// A class for describing table
    /// </summary>
	public class TableBuilder
	{
		private readonly List<TableRowBuilder> _rows;
		internal readonly TableOptions options;

		private int? _pageNumber;
		private bool _onPage;

		internal TableBuilder(TableOptions tableOptions) 
		{
			options = tableOptions;
			_rows = new List<TableRowBuilder>();
		}

		/// <summary>
		/// Shares, rather than copies, the options and the row list of the given builder, so rows
		/// added through either appear in both. The insert page and after flag are not carried over
		/// and start as null and false.
		/// </summary>
		internal TableBuilder(TableBuilder tableBuilder)
		{
			options = tableBuilder.options;
			_rows = tableBuilder._rows;
		}

		internal IEnumerable<TableRowBuilder> GetRows()
		{
			return _rows;
		}

		internal int? GetInsertPage()
		{
			return _pageNumber;
		}

		/// <summary>
		/// TableOptions.AddTable sets this from the options' position at that moment. Null means
		/// the table goes after the last page.
		/// </summary>
		internal void SetInsertPage(int? value)
		{
			_pageNumber = value;
		}

		internal bool IsInsertAfter()
		{
			return _onPage;
		}

		internal void SetInsertAfter(bool value)
		{
			_onPage = value;
		}

        /// <summary>
        /// To add a new row to the table
        /// </summary>
        public virtual TableRowBuilder AddRow()
		{
			var newRow = new TableRowBuilder(this);
			_rows.Add(newRow);

			return newRow;
		}

		/// <summary>
		/// To add new table instead of paragraph
        /// </summary>
        public TableBuilder AddTable()
		{
			return options.AddTable();
		}

		/// <summary>
		/// The function to be used for inserting table after page
		/// </summary>
		/// <param name="page">The page after which the table is to be inserted</param>
		public TableOptions InsertPageAfter(int page)
		{
			// This changes the position only for tables added later through the options. This
			// builder keeps the page it captured.
			return options.InsertPageAfter(page);
		}

		/// <summary>
		/// The function to be used for inserting table before page
		/// </summary>
		/// <param name="page">The page before which the table is to be inserted</param>
		public TableOptions InsertPageBefore(int page) 
		{
			return options.InsertPageBefore(page);
		}

		/// <summary>
		/// The function that returns the options the builder belongs to
		/// </summary>
		public static implicit operator TableOptions(TableBuilder builder) => builder.options;
	}
}
