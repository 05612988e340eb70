/*
 * Compares two pages, or two documents page by page, writes a side-by-side PDF of the result to a
 * file or stream, and returns the diff operations with the old and new edit containers.
 * CreateComparer picks a text fragment strategy from options.ComparisonMode. A PageDiffer then
 * runs on each page pair with that strategy and an EditMapper.
 * ComparisonRenderer.AddComparisonPages appends the rendered pages to a new result Document, and
 * that document is saved only after every pair is rendered.
 */
namespace DraneZo.Comparison;

using System;
using System.Collections.Generic;
using System.IO;

public static class SideBySidePdfComparer
{
    public static SideBySidePagesComparisonResult Compare(Page page1, Page page2, string targetPdfPath, SideBySideComparisonOptions options)
    {
        using FileStream fileStream = new FileStream(targetPdfPath, FileMode.Create, FileAccess.Write, FileShare.None);
        return Compare(page1, page2, fileStream, options);
    }

    public static SideBySideDocsComparisonResult Compare(Document document1, Document document2, string targetPdfPath, SideBySideComparisonOptions options)
    {
        using FileStream fileStream = new FileStream(targetPdfPath, FileMode.Create, FileAccess.Write, FileShare.None);
        return Compare(document1, document2, fileStream, options);
    }

    public static SideBySidePagesComparisonResult Compare(Page page1, Page page2, Stream targetStream, SideBySideComparisonOptions options)
    {
        TextFragmentSorter comparer = CreateComparer(options);
        var pdfGenerator = new EditMapper(options);
        var runner = new PageDiffer(page1, page2, comparer, pdfGenerator, options);
        var diffs = runner.ComparePages(out List<EditContainer> oldContainers, out List<EditContainer> newContainers);
        using var resultDocument = new Document();
        // WorkingDocument is assigned only when the options carry a context, and it must be set
        // before AddComparisonPages so rendering targets the result document.
        if (((IContextStore)options).GetContext() != null)
        {
            options.WorkingDocument = resultDocument;
        }
        
        ComparisonRenderer.AddComparisonPages(resultDocument, page1, page2, oldContainers, newContainers, options);
        resultDocument.Save(targetStream);
        // HasChanges is true as soon as any operation is not Equal.
        return new SideBySidePagesComparisonResult(HasChanges(diffs), oldContainers, newContainers, diffs);
    }
    
    public static SideBySideDocsComparisonResult Compare(Document document1, Document document2, Stream targetStream, SideBySideComparisonOptions options)
    {
        TextFragmentSorter comparer = CreateComparer(options);
        var pdfGenerator = new EditMapper(options);
        // These three lists run in parallel, with the entry for page n at index n - 1.
        List<List<DiffOperation>> diffs = new List<List<DiffOperation>>();
        List<List<EditContainer>> oldContainersList = new List<List<EditContainer>>();
        List<List<EditContainer>> newContainersList = new List<List<EditContainer>>();
        bool hasChanges = false;
        // Pages beyond the shorter document are never compared; with 5 and 3 pages, only pages 1
        // to 3 appear in the result.
        int pageCount = Math.Min(document1.Pages.Count, document2.Pages.Count);

        using var resultDocument = new Document();

        // Page collections are indexed from 1, so the loop runs from 1 through pageCount
        // inclusive.
        for (var pageNumber = 1; pageNumber <= pageCount; pageNumber++)
        {
            Page page1 = document1.Pages[pageNumber];
            Page page2 = document2.Pages[pageNumber];

            var runner = new PageDiffer(page1, page2, comparer, pdfGenerator, options);
            var diff = runner.ComparePages(out List<EditContainer> oldContainers, out List<EditContainer> newContainers);
            diffs.Add(diff);
            // The OR accumulates across pages, so one changed page marks the whole result as
            // changed.
            hasChanges |= HasChanges(diff);

            if (((IContextStore)options).GetContext() != null)
            {
                options.WorkingDocument = resultDocument;
            }

            ((IContextStore)options).SetContext(((IContextStore)options).GetContext());
            
            ComparisonRenderer.AddComparisonPages(resultDocument, page1, page2, oldContainers, newContainers, options);
            oldContainersList.Add(oldContainers);
            newContainersList.Add(newContainers);
        }

        resultDocument.Save(targetStream);
        return new SideBySideDocsComparisonResult(hasChanges, oldContainersList, newContainersList, diffs);
    }

    /// <summary>
    /// Returns false for an empty list.
    /// </summary>
    private static bool HasChanges(List<DiffOperation> diffs)
    {
        foreach (var diff in diffs)
        {
            if (diff.Operation != DiffOperation.Op.Equal)
            {
                return true;
            }
        }

        return false;
    }

    private static TextFragmentSorter CreateComparer(SideBySideComparisonOptions options)
    {
        var diffMatchPatch = new ReadingOrderComparer();
        // A mode not matched here falls through to TextFragmentLocator, the same strategy as
        // Normal.
        switch (options.ComparisonMode)
        {
            case ComparisonMode.Normal:
                return new TextFragmentLocator(diffMatchPatch);
            case ComparisonMode.IgnoreSpaces:
                return new RegexTextFragmentFinder(diffMatchPatch);
            case ComparisonMode.ParseSpaces:
                return new TextFragmentMerger(diffMatchPatch);
        }

        return new TextFragmentLocator(diffMatchPatch);
    }
}
