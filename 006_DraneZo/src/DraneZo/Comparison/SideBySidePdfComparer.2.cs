/*
 * Compares two pages, or two documents page by page, and writes a side-by-side PDF of the result
 * to a file path or a stream. Each comparison picks a text comparer from the comparison mode and
 * builds one comparison context that all page pairs share. For each pair, a page differ produces
 * diff operations and one edit container list per side, and the document editor adds that pair to
 * a new result document. The result document is saved to the target after every pair is added. The
 * returned result bundles the diffs, the containers and whether any operation was not Equal.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Comparison
{
    public static class SideBySidePdfComparer
    {
        public static SideBySidePagesComparisonResult Compare(
            Page page1, 
            Page page2, 
            string targetPdfPath, 
            SideBySideComparisonOptions options)
        {
            // The path overloads create or truncate the file and keep it open, with no sharing,
            // until the stream overload returns. The using block closes the file even if the
            // comparison throws.
            using (var fileStream = new FileStream(targetPdfPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                return Compare(page1, page2, fileStream, options);
            }
        }

        public static SideBySideDocsComparisonResult Compare(
            Document document1, 
            Document document2, 
            string targetPdfPath, 
            SideBySideComparisonOptions options)
        {
            using (var fileStream = new FileStream(targetPdfPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                return Compare(document1, document2, fileStream, options);
            }
        }

        public static SideBySidePagesComparisonResult Compare(
            Page page1, 
            Page page2, 
            Stream targetStream, 
            SideBySideComparisonOptions options)
        {
            var diffURLConverter = GetDiffURLConverter(options);
            var consecutiveDiffsJoiner = new ComparisonContext(options);

            var diffsFinder = new PageDiffer(page1, page2, diffURLConverter, consecutiveDiffsJoiner, options);
            List<EditContainer> container1, container2;
            // Returns the diff list and fills one edit container list per page; the document
            // editor reads those lists below.
            var diffs = diffsFinder.FindDifferences(out container1, out container2);

            using (Document resultDoc = new Document())
            {
                // ResultingDocument is pointed at the new result document only when the options
                // already have an owner; otherwise it is left unchanged.
                if (((IOwnerHolder)options).GetOwner() != null)
                {
                    options.ResultingDocument = resultDoc;
                }

                DocumentEditor.FormResultingDocument(
                    resultDoc, 
                    page1, 
                    page2,
                    container1, 
                    container2, 
                    options);
                // The save has to happen inside the using block, because resultDoc is disposed on
                // leaving it.
                resultDoc.Save(targetStream);
            }

            return new SideBySidePagesComparisonResult(
                HasModifications(diffs),
                container1,
                container2,
                diffs);
        }

        public static SideBySideDocsComparisonResult Compare(
            Document document1, 
            Document document2, 
            Stream targetStream, 
            SideBySideComparisonOptions options)
        {
            var diffURLConverter = GetDiffURLConverter(options);
            // Created once before the loop, so every page pair is compared through the same
            // context instance.
            var consecutiveDiffsJoiner = new ComparisonContext(options);

            var diffsByPage = new List<List<DiffOperation>>();
            var containersByPage1 = new List<List<EditContainer>>();
            var containersByPage2 = new List<List<EditContainer>>();

            bool hasModifications = false;

            // Only pages present in both documents are compared. For example, documents with 5 and
            // 3 pages give pairs 1 to 3, and pages 4 and 5 of the longer one appear in neither the
            // diffs nor the output. Page indexes are 1-based.
            int minPagesCount = Math.Min(document1.Pages.Count, document2.Pages.Count);

            using (Document resultDoc = new Document())
            {
                for (int i = 1; i <= minPagesCount; i++)
                {
                    Page page1 = document1.Pages[i];
                    Page page2 = document2.Pages[i];
                    var pageDiffsFinder = new PageDiffer(
                        page1, page2, diffURLConverter, consecutiveDiffsJoiner, options);
                    List<EditContainer> container1, container2;
                    var pageDiff = pageDiffsFinder.FindDifferences(out container1, out container2);
                    diffsByPage.Add(pageDiff);
                    // Once true, the flag stays true, and short-circuiting skips scanning the
                    // diffs of later pages.
                    hasModifications = hasModifications || HasModifications(pageDiff);
                    
                    if (((IOwnerHolder)options).GetOwner() != null)
                    {
                        options.ResultingDocument = resultDoc;
                    }
                    ((IOwnerHolder)options).SetOwner(((IOwnerHolder)options).GetOwner());
                    DocumentEditor.FormResultingDocument(
                        resultDoc, 
                        page1, 
                        page2,
                        container1, 
                        container2, 
                        options);

                    // The three per-page lists grow in step, so index k in each refers to page
                    // k+1.
                    containersByPage1.Add(container1);
                    containersByPage2.Add(container2);
                }

                resultDoc.Save(targetStream);
            }
            return new SideBySideDocsComparisonResult(hasModifications, containersByPage1, containersByPage2, diffsByPage);
        }

        /// <summary>
        /// Returns true at the first operation that is not Equal; an empty list gives false.
        /// </summary>
        private static bool HasModifications(List<DiffOperation> diff)
        {
            foreach (var op in diff)
            {
                if (op.Operation != Operation.Equal)
                {
                    return true;
                }
            }
            
            return false;
        }

        private static TextComparer GetDiffURLConverter(SideBySideComparisonOptions options)
        {
            var converter = new TextTokenizer();

            // A mode not matched by any case falls through to the same comparer as Normal.
            switch (options.ComparisonMode)
            {
                case ComparisonMode.Normal:
                    return new FragmentFinder(converter);
                case ComparisonMode.IgnoreSpaces:
                    return new TextSearchCollector(converter);
                case ComparisonMode.ParseSpaces:
                    return new ParseSpacesComparer(converter);
            }
            
            return new FragmentFinder(converter);
        }
    }
}
