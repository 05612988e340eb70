using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Text;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Provides methods for semantically comparing two <see cref="Document">PDF documents</see> or
    /// <see cref="Page">PDF pages</see> or textual text items of the PDF documents/pages
    /// (<see cref="TextFragment"/>, <see cref="Paragraph"/>, <see cref="Page"/> etc.).
    /// <para>
    /// <see cref="TextPdfComparer"/> class methods are designed to compare the PDF documents or their content as a whole.
    /// </para>
    /// The easiest way to start comparing two PDF documents or pages using <see cref="TextPdfComparer"/> class is to use
    /// <see cref="CompareDocumentsPageByPage(Document, Document, ComparisonOptions)"/> or
    /// <see cref="ComparePages(Page, Page, ComparisonOptions)"/> methods correspondingly. Also, if you need to compare two large
    /// flat PDF documents (i.e., two documents consisting of a single page), you can use
    /// <see cref="CompareFlatDocuments(Document, Document, ComparisonOptions)"/> method.
    /// </summary>
    public class TextPdfComparer
    {
        /// <summary>
        /// Static, so this one tokenizer is shared by every ParseSpacesComparer built in this
        /// class, across all calls.
        /// </summary>
        private static readonly TextTokenizer MatchPatch = new TextTokenizer();

        /// <summary>
        /// Compares two <see cref="Document"/> per page. Tow pages having the same page numbers are compared and
        /// resulting diffs for all pages are returned (see the below description of the return value).
        /// </summary>
        /// <param name="document1">Source document.</param>
        /// <param name="document2">Destination document.</param>
        /// <param name="options">Comparison options. In case you do not know what options can be set, just use
        /// <see cref="ComparisonOptions.DefaultOptions"/>.</param>
        /// <returns>Diff for each pair of compared pages.</returns>
        public static List<List<DiffOperation>> CompareDocumentsPageByPage(Document document1, Document document2,
            ComparisonOptions options)
        {
            // Page collections are 1-based. Only the first min(count1, count2) pages are compared,
            // so a 5-page and a 3-page document give a list of 3 diffs.
            PageCollection pages1 = document1.Pages, pages2 = document2.Pages;
            int pageCount1 = pages1.Count, pageCount2 = pages2.Count;
            int pageCount = Math.Min(pageCount1, pageCount2);
            var result = new List<List<DiffOperation>>();
            for (var i = 1; i <= pageCount; i++)
            {
                // Each pair gets its own DiffEngine2 through ComparePages.
                result.Add(ComparePages(pages1[i], pages2[i], options));
            }

            return result;
        }

        /// <summary>
        /// Compares two <see cref="Document"/> per page and generates a result PDF document containing the comparison result performed using
        /// prepending DELETE and/or INSERT operations.
        /// Tow pages having the same page numbers are compared and resulting diffs for all pages are returned
        /// (see the below description of the return value).
        /// </summary>
        /// <param name="document1">Source document.</param>
        /// <param name="document2">Destination document.</param>
        /// <param name="options">Comparison options. In case you do not know what options can be set, just use
        /// <see cref="ComparisonOptions.DefaultOptions"/>.</param>
        /// <param name="resultPdfDocumentPath">The path under which the result PDF document should be generated.</param>
        /// <returns>Diff for each pair of compared pages.</returns>
        public static List<List<DiffOperation>> CompareDocumentsPageByPage(Document document1, Document document2,
            ComparisonOptions options, string resultPdfDocumentPath)
        {
            // The whole comparison finishes before any output is written. The generator receives
            // the same list that is returned.
            var diff = CompareDocumentsPageByPage(document1, document2, options);
            var generator = new PdfOutputGenerator();
            generator.GenerateOutput(diff, resultPdfDocumentPath);
            return diff;
        }

        /// <summary>
        /// Compares two flat <see cref="Document"/>, i.e. two documents consisting of a single page each.
        /// </summary>
        /// <param name="document1">Source document.</param>
        /// <param name="document2">Destination document.</param>
        /// <param name="options">Comparison options. In case you do not know what options can be set, just use
        /// <see cref="ComparisonOptions.DefaultOptions"/>.</param>
        /// <returns>Diff for the specified pair of compared documents.</returns>
        public static List<DiffOperation> CompareFlatDocuments(Document document1, Document document2, ComparisonOptions options)
        {
            // Each document becomes one string for all its pages, so a difference can span a page
            // boundary.
            var text1 = GetDocumentText(document1, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
            var text2 = GetDocumentText(document2, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
            // A new DiffEngine2 is built from options on every call.
            var diffsJoiner = new DiffEngine2(options);
            return diffsJoiner.Diff(text1, text2);
        }

        /// <summary>
        /// Compares two flat <see cref="Document"/> and generates result PDF document containing the comparison result performed using
        /// prepending DELETE and/or INSERT operations.
        /// </summary>
        /// <param name="document1">Source document.</param>
        /// <param name="document2">Destination document.</param>
        /// <param name="options">Comparison options. In case you do not know what options can be set, just use
        /// <see cref="ComparisonOptions.DefaultOptions"/>.</param>
        /// <param name="resultPdfDocumentPath">The path under which the result PDF document should be generated.</param>
        /// <returns>Diff for the specified pair of compared documents.</returns>
        public static List<DiffOperation> CompareFlatDocuments(Document document1, Document document2,
            ComparisonOptions options, string resultPdfDocumentPath)
        {
            var diff = CompareFlatDocuments(document1, document2, options);
            var generator = new PdfOutputGenerator();
            generator.GenerateOutput(diff, resultPdfDocumentPath);
            return diff;
        }

        /// <summary>
        /// Compares two PDF document <see cref="Page">pages</see>.
        /// </summary>
        /// <param name="page1">Source document.</param>
        /// <param name="page2">Destination document.</param>
        /// <param name="options">Comparison options. In case you do not know what options can be set, just use
        /// <see cref="ComparisonOptions.DefaultOptions"/>.</param>
        /// <returns>Diff for the specified pair of compared pages.</returns>
        public static List<DiffOperation> ComparePages(Page page1, Page page2, ComparisonOptions options)
        {
            // Uses the same extraction rule as the document path, applied to one page.
            var text1 = GetPageText(page1, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
            var text2 = GetPageText(page2, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
            var diffsJoiner = new DiffEngine2(options);
            return diffsJoiner.Diff(text1, text2);
        }

        /// <summary>
        /// Creates statistics for comparing of two PDF document <see cref="TextFragment"/>, <see cref="Paragraph"/> or <see cref="Page"/> objects.
        /// </summary>
        /// <param name="diffs">List of operations to create <see cref="TextItemComparisonStatistics"/>.
        /// </param>
        /// <returns>Statistics for comparison of the text items.</returns>
        public static TextItemComparisonStatistics CreateComparisonStatistics(List<DiffOperation> diffs)
        {
            return ComparisonStatisticsCalculator.ComputeDocumentStatistics(diffs);
        }

        /// <summary>
        /// Creates statistics for doc document comparison performed as a result of <see cref="CompareDocumentsPageByPage(Document, Document, ComparisonOptions)"/> or
        /// <see cref="CompareDocumentsPageByPage(Document, Document, ComparisonOptions, string)"/> method execution.
        /// </summary>
        /// <param name="diffs">List of operations to create <see cref="TextItemComparisonStatistics"/>.</param>
        /// <returns>Statistics for comparison of the documents.</returns>
        public static DocumentComparisonStatistics CreateComparisonStatistics(List<List<DiffOperation>> diffs)
        {
            return ComparisonStatisticsCalculator.ComputeDocumentStatistics(diffs);
        }

        /// <summary>
        /// Assemblies source text of a textual PDF page object (<see cref="TextFragment"/>, <see cref="Paragraph"/>,
        /// <see cref="Page"/> etc.) based on speciifed differences that were find during comparing the textual object
        /// with another one.
        /// </summary>
        /// <param name="diffs">List of differences.</param>
        /// <returns>Assembled source text of a textual PDF page object or null if source text is absent.</returns>
        public static string AssemblySourcePageText(List<DiffOperation> diffs)
        {
            return PageTextAssembler.AssemblySourcePageText(diffs);
        }

        /// <summary>
        /// Assemblies destination text of a textual PDF page object (<see cref="TextFragment"/>, <see cref="Paragraph"/>,
        /// <see cref="Page"/> etc.) based on speciifed differences that were find during comparing the textual object
        /// with another one.
        /// </summary>
        /// <param name="diffs">List of differences.</param>
        /// <returns>Assembled destination text of a textual PDF page object or null if destination text is absent.</returns>
        public static string AssemblyDestinationPageText(List<DiffOperation> diffs)
        {
            return PageTextAssembler.AssemblyDestinationPageText(diffs);
        }

        /// <summary>
        /// There are two extraction paths. A Pure-mode TextAbsorber is used when an extraction area
        /// is set or nothing is to be excluded. Otherwise the ParseSpacesComparer is used, which
        /// honours exclude areas and table areas. When an extraction area is set, excludeAreas and
        /// excludeTables are not applied.
        /// </summary>
        static string GetDocumentText(Document document, Rectangle extractionArea,
            Rectangle[] excludeAreas, bool excludeTables)
        {
            // Example: with area null, excludeAreas null and excludeTables true, the condition is
            // false and the converter path runs.
            if(extractionArea != null || (excludeAreas == null && !excludeTables))
            {
                var effectiveAbsorber = new TextAbsorber
                {
                    ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure)
                };
                // Without an area, the absorber keeps its default search options and reads the
                // whole page.
                if(extractionArea != null)
                    effectiveAbsorber.TextSearchOptions = new TextSearchOptions(extractionArea);

                // One absorber visits every page, so its Text holds all pages together.
                foreach(Page page in document.Pages)
                    effectiveAbsorber.Visit(page);

                return effectiveAbsorber.Text;
            }

            var sb = new StringBuilder();
            var converter = new ParseSpacesComparer(MatchPatch);
            converter.SetCorrectBullets(false);
            foreach (Page page in document.Pages)
            {
                // The exclusion set is recomputed per page because table areas come from each
                // page. With excludeTables false, excludeAreas passes as given.
                converter.Exclude(!excludeTables ? excludeAreas : ExcludeAreaHelper.AddTableAreas(excludeAreas, page));
                string pageText;
                converter.Convert(page, out pageText);
                // A '\n' follows every page, including the last, so page texts never run together.
                // For example, pages "a" and "b" give "a\nb\n".
                sb.Append(pageText).Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same branch rule as GetDocumentText, but no newline is appended to the page text.
        /// </summary>
        static string GetPageText(Page page, Rectangle extractionArea, Rectangle[] excludeAreas, bool excludeTables)
        {
            if(extractionArea != null || (excludeAreas == null && !excludeTables))
            {
                var effectiveAbsorber = new TextAbsorber
                {
                    ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure)
                };
                if(extractionArea != null)
                    effectiveAbsorber.TextSearchOptions = new TextSearchOptions(extractionArea);

                effectiveAbsorber.Visit(page);
                return effectiveAbsorber.Text;
            }

            // A new converter is made per call, sharing the static MatchPatch tokenizer.
            var converter = new ParseSpacesComparer(MatchPatch);
            converter.SetCorrectBullets(false);
            converter.Exclude(!excludeTables ? excludeAreas : ExcludeAreaHelper.AddTableAreas(excludeAreas, page));
            string pageText;
            converter.Convert(page, out pageText);
            return pageText;
        }
    }
}
