/*
 * Adds tables to a PDF, each on a newly inserted page. Process accepts only TableOptions.
 * ProcessTable opens the input file, or starts a blank document when there are no inputs. The
 * builders are reordered by target position, then each table's rows, cells and paragraphs are
 * copied onto its own page. The result is saved to the single file output, or over the input when
 * no output is given.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    using System;
    using System.Linq;

    /// <summary>
    /// A table generator plugin.
    /// </summary>
    public sealed class TableGenerator : IPlugin, IDisposable
    {
        /// <summary>
        /// Processes the operation.
        /// </summary>
        /// <param name="options">The base options.</param>
        /// <returns>The operation result.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new System.ArgumentException(ResourceStrings.ArgumentCantBeNull, ResourceStrings.Options);
            }

            if (options is TableOptions)
            {
                return ProcessTable(options as TableOptions);
            }

            throw new System.InvalidOperationException(ResourceStrings.InvalidPluginOptions);
        }

        private ResultContainer ProcessTable(TableOptions options)
        {
            Document document;
            // The input exists when a file input is set; inputs that are present but not usable as
            // a file fall to the exception below.
            if (options.ExistsInput())
            {
                document = new Document(options.GetInputPath());
            }
            else if (options.Inputs.Count == 0)
            {
                document = new Document();
            }
            else
            {
                throw new System.ArgumentException(ResourceStrings.InvalidParametersCount);
            }
            document.SetProcessingMode(DocumentProcessingMode.TableGenerator);

            // Ordering must happen first because UpdateDocument's page arithmetic assumes earlier
            // entries target earlier positions.
            UpdateDocument(NormalizingTablesPosition(options.GetBuilders(), document), document);

            string path;

            // Only a single file output is accepted; with no outputs the input file is
            // overwritten.
            if (options.Outputs.Count == 1)
            {
                var outputFile = options.Outputs[0] as FileDataSource;

                if (outputFile == null)
                {
                    throw new ArgumentException(ResourceStrings.OnlyFileOutputsSupport);
                }

                path = outputFile.Path;
                document.Save(path);
            }
            else if (options.Outputs.Count == 0 && options.ExistsInput())
            {
                path = options.GetInputPath();
                document.Save(path);
            }
            else
            {
                throw new ArgumentException(ResourceStrings.OnlyFileOutputsSupport);
            }

            var result = new ResultContainer();
            result.ResultCollection.Add(new FileResult(path));
            
            return result;
        }

        private static void UpdateDocument(List<TableBuilder> tableBuilders, Document pdfDocument)
        {
            for (int i = 0; i < tableBuilders.Count; i++)
            {
                var tableBuilder = tableBuilders[i];

                // Adding i accounts for the one page each earlier table inserted. For example, on
                // 3 pages with A after page 1 and B before page 3: A goes to 1+0+1=2, and B goes
                // to 3+1+0=4, which is where original page 3 now sits.
                int pageNumber = tableBuilder.GetPageIndex() != null 
                    ? tableBuilder.GetPageIndex().Value + i + (tableBuilder.GetInsertAfter() ? 1 : 0)
                    : pdfDocument.Pages.Count + 1;

                Page page = pdfDocument.Pages.Insert(pageNumber);

                var table = new Table();
                
                // Rows, cells and paragraphs are copied in the order their builders were added.
                foreach (var rowBuilder in tableBuilder.GetRows())
                {
                    var row = table.Rows.Add();

                    foreach (var cellBuilder in rowBuilder.GetCells())
                    {
                        var cell = row.Cells.Add();

                        foreach (var paragraph in cellBuilder.GetParagraphs())
                        {
                            cell.Paragraphs.Add(paragraph);
                        }
                    }
                }

                page.Paragraphs.Add(table);
            }
        }

        /// <summary>
        /// Works like an insertion sort. Indexed builders are ordered by page, and at the same page
        /// the "before" ones come ahead of the "after" ones. Builders without an index keep their
        /// order at the end, and ties keep their original order.
        /// </summary>
        private static List<TableBuilder> NormalizingTablesPosition(IEnumerable<TableBuilder> tableBuilders, Document pdfDocument)
        {
            List<TableBuilder> normalizingTables = new List<TableBuilder>();

            foreach (var tableBuilder in tableBuilders)
            {
                if (tableBuilder.GetPageIndex() != null)
                {
                    int page = tableBuilder.GetPageIndex().Value;

                    // Checked against the page count before any insertion, so indexes refer to the
                    // original pages; an empty document rejects every index.
                    if (page < 1 || page > pdfDocument.Pages.Count)
                    {
                        throw new ArgumentException(string.Format(ResourceStrings.InvalidPageNumber, page, pdfDocument.Pages.Count));
                    }

                    // Holds the element being carried forward while the tail shifts one place
                    // right.
                    var tableBuilder1 = tableBuilder;
                    for (int i = 0; i < normalizingTables.Count; i++)
                    {
                        var addedTableBuilder = normalizingTables[i];
                        if (addedTableBuilder.GetPageIndex() == null || addedTableBuilder.GetPageIndex().Value >= page)
                        {
                            // A new builder goes before a pending append, a later page, or an
                            // "after" entry at its own page when it is itself a "before" entry.
                            if (addedTableBuilder.GetPageIndex() == null ||
                                addedTableBuilder.GetPageIndex().Value > page ||
                                (!tableBuilder.GetInsertAfter() && addedTableBuilder.GetInsertAfter()))
                            {
                                // Each swap puts the carried builder in slot j and picks up the
                                // old occupant, so the last displaced builder ends up in
                                // tableBuilder1 and is appended below.
                                for (int j = i; j < normalizingTables.Count; j++)
                                {
                                    var oldTableBuilder = tableBuilder1;
                                    tableBuilder1 = normalizingTables[j];

                                    normalizingTables[j] = oldTableBuilder;
                                }

                                break;
                            }
                        }
                    }

                    normalizingTables.Add(tableBuilder1);
                    continue;
                }

                // Builders without a page index go to the end; later indexed builders will be
                // placed before them.
                normalizingTables.Add(tableBuilder);
            }

            return normalizingTables;
        }

        /// <summary>
        /// Release resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
