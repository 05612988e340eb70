using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Text;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Compares 2 PDF Documents comparing extracted text from them.
    /// </summary>
    public class TextPdfComparer
    {
        /// <summary>
        /// One ComparisonContext instance is shared by every static extraction call in this class.
        /// </summary>
        private static readonly ComparisonContext charItemLoader = new ComparisonContext();
        #region public methods
        
        /// <summary>
        /// Compares every page of two PDF documents and returns
        /// comparison result as list of <see cref="DiffOperation"/>.
        /// </summary>
        /// <param name="document1">One PDF Document.</param>
        /// <param name="document2">Another PDF Document.</param>
        /// <param name="options">Comparison options.</param>
        /// <returns>List of diffs for each document's page.</returns>
        public static List<List<DiffOperation>> CompareDocumentsPageByPage(Document document1, Document document2, ComparisonOptions options)
        {
            PageCollection pages1 = document1.Pages;
            PageCollection pages2 = document2.Pages;
            int pages1Count = pages1.Count;
            int pages2Count = pages2.Count;
            var pagesCount = Math.Min(pages1Count, pages2Count);
            List<List<DiffOperation>> diffs = new List<List<DiffOperation>>();
            for (int i = 1; i <= pagesCount; i++)
            {
                diffs.Add(ComparePages(pages1[i], pages2[i], options));
            }
            return diffs;
        }

        /// <summary>
        /// Compares every page of two PDF documents and returns
        /// comparison results as list of <see cref="DiffOperation"/>.
        /// Generates PDF document with diffs as an output.
        /// </summary>
        /// <param name="document1">One PDF Document.</param>
        /// <param name="document2">Another PDF Document.</param>
        /// <param name="options">Comparison options.</param>
        /// <param name="resultPdfDocumentPath">Path to a new generated PDF document.</param>
        /// <returns>List of diffs for each document's page.</returns>
        public static List<List<DiffOperation>> CompareDocumentsPageByPage(Document document1, Document document2, ComparisonOptions options, string resultPdfDocumentPath)
        {
            List<List<DiffOperation>> diffs = CompareDocumentsPageByPage(document1, document2, options);
            PdfOutputGenerator pdfOutputGenerator = new PdfOutputGenerator();
            pdfOutputGenerator.GenerateOutput(diffs, resultPdfDocumentPath);
            return diffs;
        }

        /// <summary>
        /// Compares all content of two pdf documents and returns 
        /// comparison result as list of <see cref="DiffOperation"/>.
        /// </summary>
        /// <param name="document1">One PDF Document.</param>
        /// <param name="document2">Another PDF Document.</param>
        /// <param name="options">Comparison options.</param>
        /// <returns>List of diffs.</returns>
        public static List<DiffOperation> CompareFlatDocuments(Document document1, Document document2, ComparisonOptions options)
        {
            // Both documents are extracted with the same area, exclusion and table settings, so
            // differences come from content rather than from options.
            string extract1 = ExtractTextFromAllDocument(document1, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
            string extract2 = ExtractTextFromAllDocument(document2, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
            FlatTextDiffer editableTextExtractor = new FlatTextDiffer(options);
            List<DiffOperation> diffs = editableTextExtractor.InnerCompare(extract1, extract2);
            return diffs;
        }

        /// <summary>
        /// Compares all content of two pdf documents and returns 
        /// comparison result as list of <see cref="DiffOperation"/>.
        /// </summary>
        /// <param name="document1">One PDF Document.</param>
        /// <param name="document2">Another PDF Document.</param>
        /// <param name="options">Comparison options.</param>
        /// <param name="resultPdfDocumentPath">Path to a new generated PDF document.</param>
        /// <returns>List of diffs.</returns>
        public static List<DiffOperation> CompareFlatDocuments(Document document1, Document document2, ComparisonOptions options, string resultPdfDocumentPath)
        {
            List<DiffOperation> diffs = CompareFlatDocuments(document1, document2, options);
            PdfOutputGenerator pdfOutputGenerator = new PdfOutputGenerator();
            pdfOutputGenerator.GenerateOutput(diffs, resultPdfDocumentPath);
            return diffs;
        }

        /// <summary>
        /// Compares two pdf pages, using <see cref="TextAbsorber"/>, and returns comparison result as list of <see cref="DiffOperation"/>.
        /// </summary>
        /// <param name="page1">One PDF page.</param>
        /// <param name="page2">Another PDF page.</param>
        /// <param name="options">Comparison options.</param>
        /// <returns>List of diffs</returns>
        public static List<DiffOperation> ComparePages(Page page1, Page page2, ComparisonOptions options)
        {
            // Each page is extracted into a single string and the two strings are diffed as plain
            // text.
            string extract1 = ExtractTextFromPage(page1, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
            string extract2 = ExtractTextFromPage(page2, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
            FlatTextDiffer editableTextExtractor = new FlatTextDiffer(options);
            List<DiffOperation> diffs = editableTextExtractor.InnerCompare(extract1, extract2);
            return diffs;
        }

        /// <summary>
        /// Calculates comparison statistics for a page diff results
        /// </summary>
        /// <param name="diffs">Diff results for pages</param>
        /// <returns>Comparison statistics for the each page</returns>
        public static TextItemComparisonStatistics CreateComparisonStatistics(List<DiffOperation> diffs)
        {
            return StatisticsCalculator.CreateComparisonStatistics(diffs);
        }

        /// <summary>
        /// Calculates comparison statistics for a document diff result
        /// </summary>
        /// <param name="diffs">Diff results for document each page</param>
        /// <returns>Comparison statistics for the all document</returns>
        public static DocumentComparisonStatistics CreateComparisonStatistics(List<List<DiffOperation>> diffs)
        {
            return StatisticsCalculator.CreateComparisonStatistics(diffs);
        }
       
        /// <summary>
        /// Assembles source page text from differentiated pages text.
        /// </summary>
        /// <param name="diffs">Comparison result for a page</param>
        /// <returns>Source page text</returns>
        public static String AssemblySourcePageText(List<DiffOperation> diffs)
        {
            return PageTextExtractor.AssemblySourcePageText(diffs);
        }

        /// <summary>
        /// Assembles destination page text from differentiated pages text.
        /// </summary>
        /// <param name="diffs">Comparison result for a page</param>
        /// <returns>Destination page text</returns>
        public static String AssemblyDestinationPageText(List<DiffOperation> diffs)
        {
            return PageTextExtractor.AssemblyDestinationPageText(diffs);
        }
        #endregion

        #region private methods
        private static String ExtractTextFromAllDocument(Document document, Rectangle extractionArea, Rectangle[] excludeAreas1, bool excludeTables)
        {
            // The absorber path is taken whenever an extraction area is given, even if exclusions
            // are also set, or when there is nothing to exclude. Only without an extraction area
            // and with exclusions or table exclusion does the else branch apply.
            if ((extractionArea != null) || ((excludeAreas1 == null) && (!excludeTables)))
            {
                TextAbsorber absorber = new TextAbsorber();
                // Pure formatting mode is used so the extracted text does not depend on layout
                // formatting.
                absorber.ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
                if (extractionArea != null)
                {
                    absorber.TextSearchOptions = new TextSearchOptions(extractionArea);
                }

                // One absorber visits every page, so absorber.Text holds the text of all pages
                // together.
                foreach (Page page in document.Pages)
                {
                    absorber.Visit(page);
                }

                return absorber.Text;
            }
            else
            {
                // The exclusion path extracts page by page and adds '\n' after each page,
                // including the last. A 2-page document therefore yields "p1\np2\n".
                StringBuilder builder = new StringBuilder();
                var textUtils = new ParseSpacesComparer(charItemLoader);
                textUtils.CalculateRemovedText(false);
                
                ParseSpacesComparer formatter = textUtils;
                foreach (Page page in document.Pages)
                {
                    // When excludeTables is set, the rectangles come from
                    // AreaFilter.GetTableRectangles for this page instead of using excludeAreas1
                    // directly. Exclusion areas are prepared again for every page before that
                    // page's text is read.
                    formatter.PreparePageExclusionAreas(!excludeTables ? excludeAreas1 : AreaFilter.GetTableRectangles(excludeAreas1, page));
                    formatter.GetPageTextWithoutExcludedAreaExtraction(page, out string extractText);
                    builder.Append(extractText).Append('\n');
                }
                return builder.ToString();
            }
        }
        
        /// <summary>
        /// Single-page counterpart of ExtractTextFromAllDocument with the same branch rule, but
        /// without the trailing '\n'.
        /// </summary>
        private static String ExtractTextFromPage(Page page, Rectangle extractionArea, Rectangle[] excludeAreas1, bool excludeTables)
        {
            if ((extractionArea != null) || ((excludeAreas1 == null) && (!excludeTables)))
            {
                TextAbsorber absorber = new TextAbsorber();
                absorber.ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
                if (extractionArea != null)
                {
                    absorber.TextSearchOptions = new TextSearchOptions(extractionArea);
                }
                absorber.Visit(page);
                return absorber.Text;
            }
            else
            {
                var formatter = new ParseSpacesComparer(charItemLoader);
                formatter.CalculateRemovedText(false);
                formatter.PreparePageExclusionAreas(!excludeTables ? excludeAreas1 : AreaFilter.GetTableRectangles(excludeAreas1, page));
                formatter.GetPageTextWithoutExcludedAreaExtraction(page, out var page1RemovedText);
                return page1RemovedText;
            }
        }
        #endregion
    }
}
