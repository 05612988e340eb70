/*
 * Compares two pages, or the page pairs of two documents, and writes a side-by-side PDF of the
 * differences to a file or a stream. It returns a result that holds the diff operations and the
 * per-page edit containers. The path overloads open the target file and hand it to the stream
 * overloads. The stream overloads pick a text comparer from options.ComparisonMode, build
 * ComparisonSettings from the same options, and run PageDiffer on each page pair. The edit
 * containers then go to SideBySideRenderer.SavePdfResult on one new Document, which is saved to
 * the stream. The same options object is passed to every step, and its TargetDoc may be set to the
 * output document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;

namespace DraneZo.Comparison
{
    public static class SideBySidePdfComparer
    {
        public static SideBySidePagesComparisonResult Compare(Page page1, Page page2, string targetPdfPath,
                                                              SideBySideComparisonOptions options)
        {
            // FileMode.Create creates or overwrites the file, and FileShare.None keeps it locked
            // until the stream is disposed after the stream overload returns.
            using (var fs = new FileStream(targetPdfPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                return Compare(page1, page2, fs, options);
            }
        }

        public static SideBySideDocsComparisonResult Compare(Document document1, Document document2, string targetPdfPath,
                                                             SideBySideComparisonOptions options)
        {
            using (var fs = new FileStream(targetPdfPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                return Compare(document1, document2, fs, options);
            }
        }

        public static SideBySidePagesComparisonResult Compare(Page page1, Page page2, Stream targetStream,
                                                              SideBySideComparisonOptions options)
        {
            // A new comparer is chosen from options.ComparisonMode on every call.
            var utils = CreateDiffBuilderTextItemExctractor(options);
            var formatter = new ComparisonSettings(options);
            var comparer = new PageDiffer(page1, page2, utils, formatter, options);
            
            List<EditContainer> page1Containers;
            List<EditContainer> page2Containers;
            // The out lists hold each page's edit containers; they feed both the renderer and the
            // returned result.
            var diffs = comparer.Compare(out page1Containers, out page2Containers);

            using (var doc = new Document())
            {
                // When TargetDocForName() returns non-null, options.TargetDoc is pointed at the
                // output document before rendering.
                if (((IStackFrame)options).TargetDocForName() != null)
                    options.TargetDoc = doc;
                SideBySideRenderer.SavePdfResult(doc, page1, page2, page1Containers, page2Containers, options);
                // The PDF is written to targetStream before the document is disposed; the stream
                // itself is left open for the caller.
                doc.Save(targetStream);
            }

            //  return comparison result
            return new SideBySidePagesComparisonResult(HasDifferences(diffs), page1Containers, page2Containers, diffs);
        }

        public static SideBySideDocsComparisonResult Compare(Document document1, Document document2, Stream targetStream,
                                                             SideBySideComparisonOptions options)
        {
            var utils = CreateDiffBuilderTextItemExctractor(options);
            var formatter = new ComparisonSettings(options);

            // These are parallel per-page lists: entry k holds the diffs and containers of page
            // k+1.
            var diffs = new List<List<DiffOperation>>();
            var page1Containers = new List<List<EditContainer>>();
            var page2Containers = new List<List<EditContainer>>();

            bool hasDiff = false;
            // Only the first Min pages are paired; for example, 5 and 3 pages give 3 pairs and the
            // 2 extra pages are not compared.
            var pagesCount = Math.Min(document1.Pages.Count, document2.Pages.Count);
            
            // Every page pair is rendered into this single document, which is saved once after the
            // loop.
            using (var doc = new Document())
            {
                for (int i = 1; i <= pagesCount; i++)
                {
                    Page docP1Page = document1.Pages[i];
                    Page docP2Page = document2.Pages[i];

                    List<EditContainer> page1OwnershipContainers;
                    List<EditContainer> page2OwnershipContainers;

                    var calculatedDiffs = new PageDiffer(docP1Page, docP2Page, utils, formatter, options).
                        Compare(out page1OwnershipContainers, out page2OwnershipContainers);

                    diffs.Add(calculatedDiffs);
                    // The || short-circuits, so once a page has differed, later pages skip the
                    // HasDifferences check.
                    hasDiff = hasDiff || SideBySidePdfComparer.HasDifferences(calculatedDiffs);

                    if (((IStackFrame)options).TargetDocForName() != null)
                        options.TargetDoc = doc;

                    ((IStackFrame)options).PushFrame(((IStackFrame)options).TargetDocForName());
                    SideBySideRenderer.SavePdfResult(doc, docP1Page, docP2Page, page1OwnershipContainers, page2OwnershipContainers, options);

                    page1Containers.Add(page1OwnershipContainers);
                    page2Containers.Add(page2OwnershipContainers);
                }
                
                doc.Save(targetStream);
            }

            //  return comparison result
            return new SideBySideDocsComparisonResult(hasDiff, page1Containers, page2Containers, diffs);
        }

        /// <summary>
        /// Returns true at the first operation that is not Equal; an empty list yields false.
        /// </summary>
        private static bool HasDifferences(List<DiffOperation> diffList)
        {
            foreach (var diff in diffList)
            {
                if (diff.Operation != DiffOperationType.Equal)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Any mode not listed falls back to NormalComparer, and each comparer gets its own new
        /// ComparisonContext.
        /// </summary>
        private static TextComparisonBase CreateDiffBuilderTextItemExctractor(SideBySideComparisonOptions options)
        {
            var charItemLoader = new ComparisonContext();
            switch (options.ComparisonMode)
            {
                case ComparisonMode.Normal:
                    return new NormalComparer(charItemLoader);
                case ComparisonMode.IgnoreSpaces:
                    return new IgnoreSpacesComparer(charItemLoader);
                case ComparisonMode.ParseSpaces:
                    return new ParseSpacesComparer(charItemLoader);
                default:
                    return new NormalComparer(charItemLoader);
            }
        }
    }
}
