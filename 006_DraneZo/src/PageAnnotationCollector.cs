/*
 * Gathers one page's tables, text fragments, paragraphs and hyperlinks into separate lists,
 * dropping any item that lies inside a detected table region. Collect runs the steps in a fixed
 * order: tables, then texts, paragraphs and links. Each filter asks the table finder about the
 * same page number. Texts and links are tested by bounds overlap, while paragraphs are hit-tested
 * by their points with a 0.005 tolerance.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal sealed class PageAnnotationCollector : IItemSource {
    internal readonly List<TextFragmentBase> texts;
    internal readonly List<TextPathBase> paragraphs;
    internal readonly List<AbsorbedTableBuilder> tables;
    private readonly List<HyperlinkInfo> links;
    private readonly PageObjectExtractor textExtractor;
    private readonly LinkAnnotationExtractor linkExtractor;
    private readonly ParagraphExtractor paragraphExtractor;
    private readonly TableRegionFinder tableFinder;
    /// <summary>
    /// The flag is set only after all four steps finish. If a step throws, it stays false and a
    /// retry appends to lists that are already partly filled.
    /// </summary>
    private Boolean collected;

    public PageAnnotationCollector(PageObjectExtractor textSource, LinkAnnotationExtractor linkSource, ParagraphExtractor paragraphSource, TableRegionFinder tableSource) {
        this.texts = new List<TextFragmentBase>();
        this.paragraphs = new List<TextPathBase>();
        this.links = new List<HyperlinkInfo>();
        textExtractor = textSource;
        linkExtractor = linkSource;
        paragraphExtractor = paragraphSource;
        tableFinder = tableSource;
        tables = new List<AbsorbedTableBuilder>();
    }

    public IReadOnlyList<HyperlinkInfo> Links {
        get {
            return links;
        }
    }

    public void Collect(Page page) {
        if (this.collected) {
            // A second call throws instead of appending duplicate entries to the lists.
            throw new InvalidOperationException("NONiYF011011.rxhH");
        }

        this.CollectTables(page);
        this.CollectTexts(page);
        this.CollectParagraphs(page);
        this.CollectLinks(page);
        this.collected = true;
    }

    void CollectTables(Page p) {
        // Each region becomes its own builder, built against the page's document, so tables keep
        // the finder's order.
        foreach (var region in this.tableFinder.GetTables(p.Number)) {
            var table = new AbsorbedTableBuilder();
            table.Build(region, p.Document);
            this.tables.Add(table);
        }
    }

    void CollectLinks(Page p) {
        foreach (var link in this.linkExtractor.ExtractLinks(p)) {
            if (this.tableFinder.Overlaps(link.GetBounds(), p.Number)) {
                continue;
            }

            this.links.Add(link);
        }
    }

    void CollectTexts(Page p) {
        foreach (var text in this.textExtractor.Extract(p)) {
            if (this.tableFinder.Overlaps(text.GetBounds(), p.Number)) {
                continue;
            }

            this.texts.Add(text);
        }
    }

    void CollectParagraphs(Page p) {
        foreach (var paragraph in this.paragraphExtractor.ExtractParagraphs(p)) {
            if (this.tableFinder.HitTest(paragraph.GetPoints(), p.Number, 0.005)) {
                continue;
            }

            this.paragraphs.Add(paragraph);
        }
    }
}
