/*
 * Collects table builders together with their placement. InsertPageAfter or InsertPageBefore set
 * the current page and side, and AddTable copies them into each new builder.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public sealed class TableOptions : PdfGeneratorOptions
    {
        private readonly List<TableBuilder> builders;

        private int? pageNumber;

        private bool isInsertAfter = true;

        public TableOptions()
        {
            builders = new List<TableBuilder>();
        }

        internal IEnumerable<TableBuilder> GetBuilders()
        {
            return builders;
        }

        /// <summary>
        /// Sets page where tables will be inserted after.
        /// </summary>
        /// <param name="page">Page number to use</param>
        public TableOptions InsertPageAfter(int page)
        {
            isInsertAfter = true;
            pageNumber = page;

            return this;
        }

        public TableOptions InsertPageBefore(int page)
        {
            isInsertAfter = false;
            pageNumber = page;

            return this;
        }

        /// <summary>
        /// Placement is captured when the table is added, so a later InsertPage call changes only
        /// tables added after it. With no page set, the table goes at the document's end.
        /// </summary>
        public TableBuilder AddTable()
        {
            var builder = new TableBuilder(this);
            builder.SetStartPage(pageNumber);
            builder.SetInsertAfter(isInsertAfter);
            builders.Add(builder);
            return builder;
        }


        public static TableOptions Create()
        {
            return new TableOptions();
        }
    }
}
