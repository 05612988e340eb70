/*
 * Compares PDF pages side by side. A diff comparer chosen from the options' ComparisonMode and a
 * ComparisonSettings built from the same options feed a PageComparer, which yields one list of
 * operations for each page. SideBySideRenderer then writes both pages with their operations into a
 * new Document, which is saved to the target path. The document overload repeats this for each
 * pair of pages with the same index and appends them all to one result document.
 */
namespace DraneZo.Comparison
{
    public static class SideBySidePdfComparer
    {
        /// <summary>
        /// A SideBySide comparer of the two pages.
        /// </summary>
        /// <param name="page1">Source page.</param>
        /// <param name="page2">Page with changes.</param>
        /// <param name="targetPdfPath">Path to pdf with comparison result.</param>
        public static void Compare(Page page1, Page page2, string targetPdfPath,
            SideBySideComparisonOptions options)
        {
            var diffImageProvider = GetDiffImageProvider(options);
            var comparisonSettings = new ComparisonSettings(options);

            var pageComparer =
                new PageComparer(page1, page2, diffImageProvider, comparisonSettings, options);

            pageComparer.Compare(out var differenceOperations1, out var differenceOperations2);


            using var resultPdf = new Document();

            // The result document is exposed through options.outputDocument only when a comparison
            // context is set on the options.
            if (((IStyleContext)options).GetComparisonContext() != null)
            {
                options.outputDocument = resultPdf;
            }
            SideBySideRenderer.FillResultDocument(resultPdf, page1, page2, differenceOperations1, differenceOperations2, options);
            resultPdf.Save(targetPdfPath);
        }


        /// <summary>
        /// A SideBySide comparer of the two documents.
        ///  If documents have different page counts compares just first [page counts].
        /// </summary>
        public static void Compare(Document document1, Document document2, string targetPdfPath,
            SideBySideComparisonOptions options)
        {

           // One comparer and one settings object are shared by all page pairs.
           var diffImageProvider = GetDiffImageProvider(options);
           var comparisonSettings = new ComparisonSettings(options);

           // Only the first min(count1, count2) pairs are compared. With 5 and 3 pages, pages 4
           // and 5 of the first document are ignored. If either document has no pages, an empty
           // document is saved.
           int docPageCount = System.Math.Min(document1.Pages.Count, document2.Pages.Count);
           
           using var resultPdf = new Document();

           // Document pages are 1-based.
           for (int i = 1; i <= docPageCount; i++)
           {
               var page1 = document1.Pages[i];
               var page2 = document2.Pages[i];
               
               var pageComparer = new PageComparer(page1, page2, diffImageProvider, comparisonSettings, options);
               pageComparer.Compare(out var differenceOperations1, out var differenceOperations2);

               if (((IStyleContext)options).GetComparisonContext() != null)
               {
                   options.outputDocument = resultPdf;
               }
               ((IStyleContext)options).SetComparisonContext(((IStyleContext)options).GetComparisonContext());

               SideBySideRenderer.FillResultDocument(resultPdf, page1, page2, differenceOperations1, differenceOperations2, options);

           }

           resultPdf.Save(targetPdfPath);
        }


        /// <summary>
        /// Any mode other than IgnoreSpaces or ParseSpaces, including Normal, gets a
        /// character-level comparer. Each call creates a fresh ComparerContext.
        /// </summary>
        private static IDiffComparer GetDiffImageProvider(SideBySideComparisonOptions options)
        {
            var comparerContext = new ComparerContext();

            switch (options.ComparisonMode)
            {
                case ComparisonMode.Normal:
                    return new CharacterComparer(comparerContext);
                case ComparisonMode.IgnoreSpaces:
                    return new IgnoreSpacesComparer(comparerContext);
                case ComparisonMode.ParseSpaces:
                    return new ParseSpacesComparer(comparerContext);
                default:
                    return new CharacterComparer(comparerContext);
            }
        }
    }
}
