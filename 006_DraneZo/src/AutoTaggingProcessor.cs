/*
 * Rebuilds a document's tag structure automatically, but only when the settings enable it.
 * Existing page tags and the structure root's children are cleared first. Tagging then makes two
 * passes over the pages. The first pass collects each page's elements with shared extractors and a
 * table finder that has already absorbed its tables, and gathers every page's paragraph blocks
 * whose index is below 1. Only after all pages are collected does the heading recognizer receive
 * those blocks. The second pass then walks each page's elements and adds them to the tag tree by
 * type, so heading recognition can draw on blocks from the whole document.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using DraneZo;

internal sealed class AutoTaggingProcessor : IAutoTagger
{
    private readonly IPageVisitor _engine;
    public AutoTaggingProcessor(IPageVisitor engine)
    {
        _engine = engine;
    }
    public void Apply(Document document, AutoTaggingSettings autoTaggingSettings)
    {
        if (!autoTaggingSettings.EnableAutoTagging)
        {
            return;
        }

        // Runs before tagging so the rebuilt tree starts from an empty structure root.
        ResetTags(document);

        AutoTagModel(document, autoTaggingSettings);
    }

    private void ResetTags(Document document)
    {
        foreach (Page page in document.Pages.EnumOrSelf())
        {
            _engine.ResetPageTags(page);
        }

        document.TaggedContent.StructTreeRootElement.ClearChilds();
    }

    private static void AutoTagModel(Document document, AutoTaggingSettings autoTaggingSettings)
    {
        // Sets the document language from an encoded value when the metadata language does not
        // contain the encoded marker; otherwise the existing language is kept.
        if (!document.rawDocument.GetMetadata().GetPDFLang().Contains(StringDecoder2.GetString(1581149288)))
        {
            document.TaggedContent.SetLanguage(StringDecoder2.GetString(1580696624));
        }
        var headingRecognizer = MarkdownConverter.CreateHeadingDetector(document,autoTaggingSettings.HeadingRecognitionStrategy, autoTaggingSettings.HeadingLevels);

        var svgProcessingExecutor = new PageObjectExtractor(new ImageCache2(string.Empty, string.Empty), new DraneZo.Vector.SvgExtractionOptions() { AutoGrouping = true });
        var linkExtractor = new LinkAnnotationExtractor();
        var paragraphExtractor = new ParagraphExtractor(headingRecognizer);
        var tableRegionFinder = new TableRegionFinder(document);
        tableRegionFinder.AbsorbTables();
        // This builder is shared: the tree builder uses it, and QueryByFilter later yields each
        // page's elements in the reversed order of AntOrderComparer.
        var sameLineBlockDetector = new TextBlockBuilder4(ReversedComparer<TextFragmentBase>.Wrap(new AntOrderComparer()));
        var tagTreeBuilder = new TaggedTreeBuilder(document.TaggedContent.RootElement, sameLineBlockDetector);
        var addChildTagStack = new List<PageAnnotationCollector>(document.Pages.Count);
        var paragraphBlocks = new List<IScaleSettings>();
        foreach (Page page in document.Pages.EnumOrSelf())
        {
            var tagPageTextStripper =  new PageAnnotationCollector(svgProcessingExecutor, linkExtractor, paragraphExtractor, tableRegionFinder);
            tagPageTextStripper.Collect(page);
            addChildTagStack.Add(tagPageTextStripper);
            foreach (TextPathBase span in tagPageTextStripper.Spans)
            {
                if (span is IScaleSettings block && block.GetIndex() < 1)
                {
                    paragraphBlocks.Add(block);
                }
            }
        }

        
        headingRecognizer.SetParagraphBlocks(paragraphBlocks);
        foreach(var tagModel in addChildTagStack)
        {
            foreach (IPageElement autoTag in sameLineBlockDetector.QueryByFilter(tagModel))
            {
                // Elements of any type other than the three checked here are not added to the
                // tree.
                if (autoTag is ScopeBuilder)
                {
                    tagTreeBuilder.VisitSection((ScopeBuilder)autoTag);
                }
                else if (autoTag is ImageElement)
                {
                    tagTreeBuilder.VisitTableRow((ImageElement)autoTag);
                }
                else if (autoTag is AbsorbedTableBuilder)
                {
                    tagTreeBuilder.VisitTable((AbsorbedTableBuilder)autoTag);
                }
            }
        }

    }
}
