/*
 * Builds a tagged logical structure for a document, but only when the settings enable
 * auto-tagging. ApplyTagging first passes every page to the injected page visitor and clears the
 * children of the structure tree root. Only then does it analyze the pages again to build the new
 * structure. The content analyzer, cache, paragraph extractor and document-wide analysis are
 * created once and shared by every page. Heading candidates from all pages are recognized together
 * before any tag is created, and each tag is added to a builder rooted at the document's
 * tagged-content root.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Vector;

/// <summary>
///     Logical PDF structure extractor.
/// </summary>
internal sealed class AutoTaggingProcessor : IAutoTagger
{
	#region Поля.

	private readonly IPageVisitor pageVisitor;

	#endregion

	#region Конструкторы.

	public AutoTaggingProcessor(IPageVisitor structureTreeRootElement)
	{
		pageVisitor = structureTreeRootElement;
	}

	#endregion

	#region Интерфейсные методы (IAutoTagger).

	/// <summary>
	///     Выполняет автоматическое построение логической структуры PDF документа.
	/// </summary>
	/// <param name="document">Документ.</param>
	/// <param name="settings">Настройки.</param>
	public void ApplyTagging(Document document, AutoTaggingSettings settings)
	{
		if (!settings.EnableAutoTagging) return;

		VisitPages(document);
		BuildStructure(document, settings);
	}

	private void VisitPages(Document document)
	{
		foreach (var page in document.Pages.EnumeratePages())
		{
			pageVisitor.VisitPage(page);
		}

		// Cleared only after the whole visitor pass, and before BuildStructure adds anything.
		document.TaggedContent.StructTreeRootElement.ClearChilds();
	}

	private static void BuildStructure(Document document, AutoTaggingSettings settings)
	{
		// The language is set only when the catalog dictionary lacks this key, so an existing
		// entry is kept.
		if (!document.EngineDocument.GetCatalog().GetDictionary().ContainsKey(StringTable2.GetString2(2121683984)))
			document.TaggedContent.SetLanguage(StringTable2.GetString2(2122315853));

		var headingRecognitionStrategy = StrategyHelper.CreateStrategy(
			document,
			settings.HeadingRecognitionStrategy,
			settings.HeadingLevels);

		var vectorExtractionOptions = new SvgExtractionOptions
		{
			AutoGrouping = true
		};
		var pageContentAnalysis = new PageContentAnalyzer(new SourceInfo(string.Empty, string.Empty), vectorExtractionOptions);
		var pageContentCaching = new PageContentCaching();
		var paragraphExtractor = new ParagraphExtractor(headingRecognitionStrategy);
		var documentContentAnalysis = new DocumentContentAnalysis(document);
		// The document-wide analysis runs once, before any single page is analyzed.
		documentContentAnalysis.Analyze();
		var tagFactory = new TagFactory(AllElementResolver<IElementResolver>.Create(new ParagraphElementResolver()));
		var documentStructureBuilder = new DocumentStructureBuilder(document.TaggedContent.RootElement, tagFactory);

		var pageContentAnalyses = new List<SinglePageContentAnalysis>(document.Pages.Count);
		var rawHeadings = new List<IScalable>();
		foreach (var page in document.Pages.EnumeratePages())
		{
			var singlePageContentAnalysis = new SinglePageContentAnalysis(
				pageContentAnalysis,
				pageContentCaching,
				paragraphExtractor,
				documentContentAnalysis);
			singlePageContentAnalysis.Analyze(page);
			pageContentAnalyses.Add(singlePageContentAnalysis);

			// The foreach casts each block to ParagraphBlock and throws InvalidCastException for
			// any other type. Only scalable blocks whose offset is below 1 become heading
			// candidates.
			foreach (ParagraphBlock singlePageLogicalBlock in singlePageContentAnalysis.SinglePageLogicalBlocks)
			{
				if (singlePageLogicalBlock is IScalable rawHeading &&
					rawHeading.GetOffset() < 1)
					rawHeadings.Add(rawHeading);
			}
		}

		// Recognition sees the candidates from every page at once, and tag creation starts only
		// after it has finished.
		headingRecognitionStrategy.RecognizeHeadings(rawHeadings);
		foreach (var singlePageContentAnalysis in pageContentAnalyses)
		foreach (var aiTag in tagFactory.CreateTags(singlePageContentAnalysis))
		switch (aiTag)
		{
			// The first matching case wins and selects the Add overload for that type. Tags
			// matching none of the three cases are not added.
			case TableTag tableTag:
				documentStructureBuilder.Add(tableTag);
				break;
			case FigureTag figureTag:
				documentStructureBuilder.Add(figureTag);
				break;
			case Tag tag:
				documentStructureBuilder.Add(tag);
				break;
		}
	}

	#endregion
}
