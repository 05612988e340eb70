using System.Collections.Generic;
using System.Linq;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Class TableOptions define settings to create tables.
    /// </summary>
    /// <seealso cref="DraneZo.LowCode.PdfGeneratorOptions" />
    public sealed class TableOptions : PdfGeneratorOptions
    {
        private readonly List<TableBuilder> _tableBuilders;

        /// <summary>
        /// By default tables go after the last page, with no page number and insert-after set.
        /// These fields affect only tables added later, and each AddTable copies them into its
        /// builder.
        /// </summary>
        private int? _pageNumber;
        private bool _onPage = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableOptions"/> class.
        /// </summary>
        public TableOptions()
        {
            _tableBuilders = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetTableBuilders()
        {
            return _tableBuilders;
        }

        /// <summary>
        /// Inserts the data after the page number passed
        /// </summary>
        /// <param name="page">Page number starting from 1</param>
        /// <returns>TableOptions</returns>
        public TableOptions InsertPageAfter(int page)
        {
            // The page is not checked here. OrderBy in the generator validates it against the page
            // count. Example: InsertPageAfter(2) followed by two AddTable calls places both tables
            // after page 2, in call order.
            _onPage = true;
            _pageNumber = page;
            return this;
        }

        /// <summary>
        /// Inserts the data before the page number passed
        /// </summary>
        /// <param name="page">Page number starting from 1</param>
        /// <returns>TableOptions</returns>
        public TableOptions InsertPageBefore(int page)
        {
            _onPage = false;
            _pageNumber = page;
            return this;
        }

        /// <summary>
        /// Adds the table.
        /// </summary>
        /// <returns>TableBuilder</returns>
        public TableBuilder AddTable()
        {
         
            // The new builder shares this options object, so its AddTable and Insert calls act on
            // the same list and position.
            var tableBuilder = new TableBuilder(this);
            tableBuilder.SetInsertPage(_pageNumber);
            tableBuilder.SetInsertAfter(_onPage);
            _tableBuilders.Add(tableBuilder);
            return tableBuilder;
        }

        /// <summary>
        /// Creates this instance.
        /// </summary>
        /// <returns>TableOptions</returns>
        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
