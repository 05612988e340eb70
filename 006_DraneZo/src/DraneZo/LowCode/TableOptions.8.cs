/*
 * Entry point for the table generator. It keeps the table builders in the order they were added,
 * plus a current insertion position that AddTable stamps onto each new builder. InsertPageAfter
 * and InsertPageBefore change that position only for tables added afterwards. The default is
 * after-mode with no page, which means the table is appended at the end.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public sealed class TableOptions : PdfGeneratorOptions
    {
        private readonly List<TableBuilder> _tableBuilders;
        private int? _insertPage;
        private bool _afterPage = true;
        
        public TableOptions()
        {
            _tableBuilders = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetTables() => _tableBuilders;
        
        public TableOptions InsertPageAfter(int page)
        {
            // Both setters return this, so a chain can set the position and call AddTable next.
            _afterPage = true;
            _insertPage = page;

            return this;
        }
        
        public TableOptions InsertPageBefore(int page)
        {
            _afterPage = false;
            _insertPage = page;

            return this;
        }
        
        public TableBuilder AddTable()
        {
            var builder = new TableBuilder(this);
            
            builder.SetPageNumber(_insertPage);
            builder.SetInsertAfter(_afterPage);
            _tableBuilders.Add(builder);
            
            return builder;
        }

        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
