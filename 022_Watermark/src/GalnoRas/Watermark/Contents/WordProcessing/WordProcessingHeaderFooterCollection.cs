using ZenbeMex;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.WordProcessing
{
    /// <summary>
    /// Represents header and footer collection.
    /// </summary>
    public partial class WordProcessingHeaderFooterCollection : ReadOnlyListBase<WordProcessingHeaderFooter>
    {
        private HeaderFooterCollection _headersFooters;

        internal WordProcessingHeaderFooterCollection(WordProcessingSection section, ContentContext2 storage)
        {
            _headersFooters = section.GetNativeSection().HeadersFooters;

            // One wrapper is made for each type from 0 to FooterFirst, inserted at the index equal
            // to its enum value. This is what lets the indexer cast the type straight to a
            // position.
            OfficeHeaderFooterType first = 0;
            OfficeHeaderFooterType last = OfficeHeaderFooterType.FooterFirst;
            for (var current = first; current <= last; current++)
            {
                // The model is built over the native collection even when that header or footer
                // does not exist yet.
                HeaderFooterModel wordHeaderFooter = new HeaderFooterModel(HeaderFooterMapper.ToHeaderFooterType(current), _headersFooters);
                WordProcessingHeaderFooter wordProcessingHeaderFooter =
                    new WordProcessingHeaderFooter(current, section, storage, wordHeaderFooter);
                GetItems().Insert((int) current, wordProcessingHeaderFooter);
            }
        }

        /// <summary>
        /// Gets the header or footer of a specified type from the current section.
        /// </summary>
        /// <param name="headerFooterType">Document's header footer type.</param>
        /// <returns>Document's header or footer.</returns>
        public WordProcessingHeaderFooter this[OfficeHeaderFooterType headerFooterType] =>
            base[(int) headerFooterType];

        /// <summary>
        /// <para> If the "isLinkToPrevious" parameter is true: Links this header or footer to the previous header or footer,</para>
        /// <para> If the "isLinkToPrevious" parameter is false: Unlinks this header or footer from the previous section</para>
        /// If you tell a header or footer to link to the previous one, any existing content of this header or footer is discarded.
        /// </summary>
        /// <param name="isLinkToPrevious">If true, content will be linked to previous.</param>
        public void LinkToPrevious(bool isLinkToPrevious)
        {
            // Acts on the native collection of the whole section, so every header and footer in it
            // is linked or unlinked at once.
            _headersFooters.LinkToPrevious(isLinkToPrevious);
        }

        internal WordProcessingHeaderFooterCollection Clone()
        {
            // The clone shares the native collection and the item objects. It holds only the three
            // headers, at positions 0 to 2.
            WordProcessingHeaderFooterCollection headerFooterCollection = new WordProcessingHeaderFooterCollection();
            headerFooterCollection._headersFooters = _headersFooters;
            headerFooterCollection.GetItems().Insert(0, this[OfficeHeaderFooterType.HeaderPrimary]);
            headerFooterCollection.GetItems().Insert(1, this[OfficeHeaderFooterType.HeaderEven]);
            headerFooterCollection.GetItems().Insert(2, this[OfficeHeaderFooterType.HeaderFirst]);
            return headerFooterCollection;
        }
    }
}
