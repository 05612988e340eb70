using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Text;

namespace DraneZo.Comparison
{
	/// <summary>
	/// Defines a class for comparing pdf documents based on a text content.
	/// </summary>
	public class TextPdfComparer
	{		
		/// <summary>
		/// One instance is shared by every call and thread. Only the fragment merger in ExtractText
		/// uses it.
		/// </summary>
		private static readonly ReadingOrderComparer _diffMatchPatch = new ReadingOrderComparer();

		/// <summary>
		/// Compares by pages of the specified <see cref="FilePath">First</see> and <see cref="FilePath">Second</see> document objects.
		/// </summary>
		/// <param name="document1">A document containing first pages for comparison.</param>
		/// <param name="document2">A document containing second pages for comparison.</param>
		/// <param name="options">The options for text comparison.</param>
		/// <returns>Difference for each page comparison.</returns>
		public static List<List<DiffOperation>> CompareDocumentsPageByPage(Document document1, Document document2, ComparisonOptions options)
		{
			var page1Collection = document1.Pages;
			var page2Collection = document2.Pages;
			var page1Count = page1Collection.Count;
			var page2Count = page2Collection.Count;
			// Extra pages of the longer document are ignored. The returned list holds one entry
			// per compared page, so index 0 is page 1; comparing a one-page document with a
			// five-page one gives a single entry.
			var pageCount = Math.Min(page1Count, page2Count);
			var diffs = new List<List<DiffOperation>>(); 
			for (var pageNumber = 1; pageNumber <= pageCount; pageNumber++)
			{
				diffs.Add(ComparePages(page1Collection[pageNumber], page2Collection[pageNumber], options));
			}

			return diffs;
		}

		/// <summary>
		/// Compares by pages of the specified <see cref="FilePath">First</see> and <see cref="FilePath">Second</see> document objects and
		/// saves the <see cref="List{DiffOperation}">Differences List</see>
		/// into a PDF <see cref="Document">result</see>.
		/// </summary>
		/// <param name="document1">A document containing first pages for comparison.</param>
		/// <param name="document2">A document containing second pages for comparison.</param>
		/// <param name="options">The options for text comparison.</param>
		/// <param name="resultPdfDocumentPath">Name of the file into which save the out <see cref="Document">PDF</see> comparison <paramref name="result"/>.</param>
		/// <returns>Difference for each page comparison.</returns>
		public static List<List<DiffOperation>> CompareDocumentsPageByPage(Document document1, Document document2, ComparisonOptions options, string resultPdfDocumentPath)
		{
			var diffs = CompareDocumentsPageByPage(document1, document2, options);
			// All pages are compared before GenerateOutput is called, so an extraction failure
			// happens before the output path is used.
			var generator = new PdfOutputGenerator();
			generator.GenerateOutput(diffs, resultPdfDocumentPath);
			return diffs;
		}

		/// <summary>
		/// <para>Compares all pages of the specified <see cref="FilePath">First</see> and <see cref="FilePath">Second</see> document objects.</para>
		/// <para>If second document has more text then text will be added to result text.</para>
		/// <para>If first document has more text then text will be deleted from result text.</para>
		/// </summary>
		/// <param name="document1">A document containing first pages for comparison.</param>
		/// <param name="document2">A document containing second pages for comparison.</param>
		/// <param name="options">The options for text comparison.</param>
		/// <returns>Text difference of whole documents comparison.</returns>
		public static List<DiffOperation> CompareFlatDocuments(Document document1, Document document2, ComparisonOptions options)
		{
			// All pages of each document are joined into one text and diffed once, so the result
			// has no per-page grouping.
			var text1 = ExtractText(document1, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
			var text2 = ExtractText(document2, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
			var pdfGenerator = new TextDiffer(options);
			return pdfGenerator.Diff(text1, text2);
		}

		/// <summary>
		/// Compares all pages of the specified <see cref="FilePath">First</see> and <see cref="FilePath">Second</see> document objects and
		/// save the result flat text content into a PDF <see cref="Document">result</see>.
		/// <para>If second document has more text then text will be added to result text.</para>
		/// <para>If first document has more text then text will be deleted from result text.</para>
		/// </summary>
		/// <param name="document1">A document containing first pages for comparison.</param>
		/// <param name="document2">A document containing second pages for comparison.</param>
		/// <param name="options">The options for text comparison.</param>
		/// <param name="resultPdfDocumentPath">Name of the file into which save the out <see cref="Document">PDF</see> comparison <paramref name="result"/>.</param>
		/// <returns>Text difference of whole documents comparison.</returns>
		public static List<DiffOperation> CompareFlatDocuments(Document document1, Document document2, ComparisonOptions options, string resultPdfDocumentPath)
		{
			var result = CompareFlatDocuments(document1, document2, options);
			var generator = new PdfOutputGenerator();
			generator.GenerateOutput(result, resultPdfDocumentPath);
			return result;
		}

		/// <summary>
		/// <para>Compares text of the specified <see cref="FilePath">First</see> and <see cref="FilePath">Second</see> pages.</para>
		/// <para>If second page has more text then text will be added to result text.</para>
		/// <para>If first page has more text then text will be deleted from result text.</para>
		/// </summary>
		/// <param name="page1">The first page for comparison.</param>
		/// <param name="page2">The second page for comparison.</param>
		/// <param name="options">The options for text comparison.</param>
		/// <returns>Text difference of pages comparison.</returns>
		public static List<DiffOperation> ComparePages(Page page1, Page page2, ComparisonOptions options)
        {
			var text1 = ExtractText(page1, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
			var text2 = ExtractText(page2, options.ExtractionArea, options.ExcludeAreas1, options.ExcludeTables);
			var pdfGenerator = new TextDiffer(options);
			return pdfGenerator.Diff(text1, text2);			
		}

		/// <summary>
		/// Aggregates the operations of one page or of one flat comparison.
		/// </summary>
		public static TextItemComparisonStatistics CreateComparisonStatistics(List<DiffOperation> diffs)
		{
			return StatisticsBuilder.CreateComparisonStatistics(diffs);
		}

		/// <summary>
		/// Aggregates a per-page list such as the one returned by CompareDocumentsPageByPage.
		/// </summary>
		public static DocumentComparisonStatistics CreateComparisonStatistics(List<List<DiffOperation>> diffs)
		{
			return StatisticsBuilder.CreateComparisonStatistics(diffs);
		}

        /// <summary>
        /// Rebuilds the first input's text from a diff.
        /// </summary>
        public static string AssemblySourcePageText(List<DiffOperation> diffs)
        {
            return DiffStringHelper.GetOriginalText(diffs);
        }
        
        /// <summary>
        /// Rebuilds the second input's text from the same diff.
        /// </summary>
        public static string AssemblyDestinationPageText(List<DiffOperation> diffs)
        {
            return DiffStringHelper.GetModifiedText(diffs);
        }

		/// <summary>
		/// Extracts a document text.
		/// </summary>
		/// <param name="document">The document for text extraction.</param>
		/// <param name="area">The area for extraction.</param>
		/// <returns>Text of a document.</returns>
		private static string ExtractText(Document document, Rectangle area, Rectangle[] excludeAreas, bool excludeTables)
		{
			// The absorber path is taken whenever an area is given, even if exclusions are also
			// set; exclusions apply only when there is no area. For example, an area together with
			// excludeTables true still uses the absorber, so tables are not removed.
			if (area != null || ((excludeAreas == null) && !excludeTables))
			{
				var textAbsorber = new TextAbsorber
				{
					ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure)
				};
					
				if (area != null)
				{
					// Restricts extraction to text inside the area.
					textAbsorber.TextSearchOptions = new TextSearchOptions(area);  
				}

				// One absorber visits every page, so its Text covers the whole document.
				foreach (Page page in document.Pages)
				{
					textAbsorber.Visit(page);
				}

				return textAbsorber.Text;
			}
			else
			{
				var text = new StringBuilder();
				var extractor = new TextFragmentMerger(_diffMatchPatch);
				extractor.SetKeepLines(false);
				foreach (Page page in document.Pages)
				{
					// Table rectangles depend on the page, so the regions are rebuilt inside the
					// loop. With excludeTables off, only excludeAreas are used.
					extractor.SetRegionRects((!excludeTables)
						? excludeAreas : PageTableRegions.CollectTableRectangles(excludeAreas, page));
						
					extractor.ExtractLines(page, out var pageText);
					// Every page, including the last, is followed by '\n', so three pages add
					// three newlines. The absorber branch adds no separator of its own.
					text.Append(pageText).Append('\n');
				}

				return text.ToString();
			}
		}

		/// <summary>
		/// Extracts a page text.
		/// </summary>
		/// <param name="page">A page for text extraction.</param>
		/// <param name="area">The area for extraction.</param>
		/// <returns>Text of a page.</returns>
		private static string ExtractText(Page page, Rectangle area, Rectangle[] excludeAreas, bool excludeTables)
		{
			// Same branch rule as the document overload: a given area always selects the absorber.
			if(area != null || ((excludeAreas == null) && !excludeTables))
			{
				var textAbsorber = new TextAbsorber
				{
					ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure)
				}; 
				if(area != null)
				{
					textAbsorber.TextSearchOptions = new TextSearchOptions(area);  
				}
				textAbsorber.Visit(page);
				return textAbsorber.Text;
			}
			var extractor = new TextFragmentMerger(_diffMatchPatch);
			extractor.SetKeepLines(false);
			extractor.SetRegionRects((!excludeTables)
				? excludeAreas : PageTableRegions.CollectTableRectangles(excludeAreas, page));
			extractor.ExtractLines(page, out var text);
			return text;
		}
	}
}
