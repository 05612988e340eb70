/*
 * Rebuilds a document's logical structure tree when auto-tagging is enabled in the settings.
 * ApplyAutoTagging first passes every page to the injected page visitor and empties the structure
 * root, then TagDocument builds new structure from page content. Tagging runs in two passes over
 * the pages. The first pass collects each page and gathers text items whose count is below one,
 * and the parser processes all of them together. The second pass sends the elements produced for
 * each page to the structure tree builder. The parser therefore sees candidates from the whole
 * document before any element is visited.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Vector;

class AutoTagger : IAutoTagger
{
	private readonly IPageVisitor2 pageVisitor;

	public AutoTagger(IPageVisitor2 autoTaggingManager)
	{
		pageVisitor = autoTaggingManager;
	}

	public void ApplyAutoTagging(Document document, AutoTaggingSettings settings)
	{
		if (!settings.EnableAutoTagging)
		{
			return;
		}

		// Clearing has to come first: the builder in TagDocument only adds elements and never
		// removes existing ones.
		this.ClearTags(document);
		TagDocument(document, settings);
	}

	private void ClearTags(Document document)
	{
		foreach (Page page in document.Pages.GetAll())
		{
			this.pageVisitor.VisitPage(page);
		}
		document.TaggedContent.StructTreeRootElement.ClearChilds();
	}

	private static void TagDocument(Document document, AutoTaggingSettings settings)
	{
		// The language is set only when the catalog's mark info lacks the looked-up key, so a
		// document that already has that key is left alone.
		if (!document.coreDocument.GetCatalog().GetMarkInfo().HasKey(StringTable5.Lookup(-844126340)))
		{
			document.TaggedContent.SetLanguage(StringTable5.Lookup(-844749351));
		}

		IMarkupParser tagRecognizeStrategy = MarkdownExporter.CreateParser(document, settings.HeadingRecognitionStrategy, settings.HeadingLevels);
		VectorExtractor vectorExtractor = new VectorExtractor(new ExtractionScope(string.Empty, string.Empty), new SvgExtractionOptions() { AutoGrouping = true });
		LayoutAnalyzer layoutAnalyzer = new LayoutAnalyzer();
		ParagraphExtractor paragraphExtractor = new ParagraphExtractor(tagRecognizeStrategy);
		AlgorithmsContext context = new AlgorithmsContext(document);
		// Footnote data is filled into the shared context before any page is collected, because
		// every collector receives this same context.
		context.FillFootnotesInfo();
		CoreOperatorContainer operatorContainer = new CoreOperatorContainer(TypedAdapter<Annotation2>.Wrap(new TaggingRules()));
		StructureTreeBuilder algorithm = new StructureTreeBuilder(document.TaggedContent.RootElement, operatorContainer);

		// One collector is kept per page so that the second pass can ask the operator container
		// for that page's elements.
		List<PageContentCollector> superTaggerList = new List<PageContentCollector>(document.Pages.Count);
		List<ICounter> listOfStructureElems = new List<ICounter>();

		foreach (Page page in document.Pages.GetAll())
		{
			PageContentCollector superTagger = new PageContentCollector(vectorExtractor, layoutAnalyzer, paragraphExtractor, context);
			superTagger.Collect(page);
			superTaggerList.Add(superTagger);
			foreach (TextLayoutBase2 tagger in superTagger.images)
			{
				if (tagger is ICounter textTagger && textTagger.GetCount() < 1)
				{
					listOfStructureElems.Add(textTagger);
				}
			}
		}
		// This runs once, after every page has been collected, so candidates from all pages are
		// processed together.
		tagRecognizeStrategy.ProcessCandidates(listOfStructureElems);

		foreach (PageContentCollector superTagger in superTaggerList)
		{
			// Only three element types reach the builder; any other element the container returns
			// is skipped without error.
			foreach (MemberNode element in operatorContainer.GetElements(superTagger))
			{
				if (element is CompositeNode2 listElem)
				{
					algorithm.Visit(listElem);
					continue;
				}

				if (element is ParagraphContent headingElement)
				{
					algorithm.Visit(headingElement);
					continue;
				}

				if (element is TableExtractor footnoteElement)
				{
					algorithm.Visit(footnoteElement);
				}
			}
		}
	}
}
