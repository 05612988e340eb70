/*
 * Top-level options for generated tables: they keep the table builders in creation order and a
 * current page number that AddTable stamps onto each new table.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins
{

    public sealed class PdfGeneratorTableOptions : PdfGeneratorOptions
    {
        #region Constructors

        public PdfGeneratorTableOptions()
        {
            _builders = new List<PdfGeneratorTableBuilder>();
        }
        #endregion

        #region Private fields

        private readonly List<PdfGeneratorTableBuilder> _builders;

        private int? _page = null;

        #endregion

        #region Public methods

        internal IEnumerable<PdfGeneratorTableBuilder> GetBuilders() => _builders;

        public PdfGeneratorTableOptions SetPage(int page)
        {
            _page = page;
            return this;
        }

        public PdfGeneratorTableBuilder AddTable()
        {
            PdfGeneratorTableBuilder builder = new PdfGeneratorTableBuilder(this);
            // The page is copied now, so a later SetPage does not move tables already added; null
            // means no page was set.
            builder.SetPageNumber(_page);
            _builders.Add(builder);
            return builder;
        }

        public static PdfGeneratorTableOptions Create() => new PdfGeneratorTableOptions();

        #endregion
    }
}
