/*
 * Adds tables to a PDF, each on a new page of its own. The document is opened from an existing
 * file, or created empty when there are no inputs. The table builders are ordered by their
 * requested page, then inserted one by one; each insertion shifts the pages after it, and the
 * insert index allows for that. The result is saved to the single file output, or back over the
 * existing file when no output is given. The returned container holds that path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides operation for generating PDF document files in various formats from different data sources
    /// </summary>
    public sealed class TableGenerator : IPlugin, IDisposable
    {
        /// <summary>
        /// Process operation with the specified options
        /// </summary>
        /// <param name="options">Options of the operation</param>
        /// <returns>Result container with operation results</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException("Options parameter can't be null", nameof(options));
            if (options is TableOptions)
                return Process(options as TableOptions);

            throw new InvalidOperationException("Parameter have wrong type");
        }

        private ResultContainer Process(TableOptions options)
        {
            Document doc;

            // An existing file takes precedence. Without one, a non-empty input collection is
            // rejected.
            if (options.ExistentFileExists())
                doc = new Document(options.GetExistentPath());
            else if (options.Inputs.Count == 0)
                doc = new Document();
            else
                throw new ArgumentException("Input collection can't contains more elements, than one");

            doc.SetDocumentFormat(DocumentFormat.TableGenerator);

            // Ordering must happen before filling, because FillDocument computes each insert
            // position from its index in this list.
            var tables = GetSortedTables(options.GetTables(), doc);
            FillDocument(tables, doc);

            string filePath;

            // Exactly one output must be a file. With no outputs, the existing file is
            // overwritten; any other combination throws.
            if (options.Outputs.Count == 1)
            {
                FileDataSource fileSource = options.Outputs[0] as FileDataSource;
                if (fileSource == null)
                    throw new ArgumentException("Output file have wrong type. Support only FilePDFOutput and StreamPDFOutput");

                filePath = fileSource.Path;
            }
            else if (options.Outputs.Count == 0 && options.ExistentFileExists())
            {
                filePath = options.GetExistentPath();
            }
            else
            {
                throw new ArgumentException("Output file have wrong type. Support only FilePDFOutput and StreamPDFOutput");
            }

            doc.Save(filePath);

            return new ResultContainer
                {
                    ResultCollection =
                        {
                            new FileResult(filePath)
                        }
                };
        }


        private static void FillDocument(List<TableBuilder> tablesBuilders, Document mainDocument)
        {
            for (int i = 0; i < tablesBuilders.Count; i++)
            {
                var tableBuilder = tablesBuilders[i];

                // Every earlier table in the list has already added a page, so i is added to the
                // requested page. Example: a 3-page document with table A before page 2 and table
                // B after page 2. A gets index 2 + 0 + 0 = 2, which pushes the old page 2 to 3. B
                // gets 2 + 1 + 1 = 4, which lands right after that shifted page. Tables with no
                // page are appended at the end.
                var pageNumber = tableBuilder.GetInsertPage().HasValue
                                     ? tableBuilder.GetInsertPage().Value + i +
                                       (tableBuilder.GetInsertAfter() ? 1 : 0)
                                     : mainDocument.Pages.Count + 1;


                var newPage = mainDocument.Pages.Insert(pageNumber);

                var generatedTable = new Table();
                // Rows, cells and paragraphs are copied in the order they were added to the
                // builders.
                foreach (var rowBuilder in tableBuilder.GetRows())
                {
                    var row = generatedTable.Rows.Add();
                    foreach (var cellBuilder in rowBuilder.GetCells())
                    {
                        var cell = row.Cells.Add();
                        foreach (var paragraph in cellBuilder.GetParagraphs())
                        {
                            cell.Paragraphs.Add(paragraph);
                        }
                    }
                }

                newPage.Paragraphs.Add(generatedTable);
            }
        }

        /// <summary>
        /// Produces an ordering with the tables that have a page first, in ascending page order. At
        /// the same page, "before" tables come ahead of "after" tables, and each kind keeps the
        /// order in which it was added. Tables without a page keep their added order behind all
        /// paged ones.
        /// </summary>
        private static List<TableBuilder> GetSortedTables(IEnumerable<TableBuilder> tablesBuilders,
                                                           Document mainDocument)
        {
            var sortedTables = new List<TableBuilder>();
            foreach (var tableBuilder in tablesBuilders)
            {
                if (tableBuilder.GetInsertPage().HasValue == false)
                {
                    sortedTables.Add(tableBuilder);
                    continue;
                }
                int pageNumber = tableBuilder.GetInsertPage().Value;

                // Page numbers are checked against the document's page count before any table is
                // inserted.
                if (1 > pageNumber || pageNumber > mainDocument.Pages.Count)
                    throw new ArgumentException($"Specified page number {pageNumber} exceeds page amount: {mainDocument.Pages.Count}");

                var current = tableBuilder;
                for (int i = 0; i < sortedTables.Count; i++)
                {
                    var tmpTable = sortedTables[i];
                    if (tmpTable.GetInsertPage().HasValue &&
                        ((tmpTable.GetInsertPage().Value < pageNumber) ||
                         (tmpTable.GetInsertPage().Value == pageNumber && (current.GetInsertAfter() || !tmpTable.GetInsertAfter()))))
                        continue;

                    // Shifts the tail of the list right by one, putting current at index i. The
                    // displaced last element ends up in current and is appended below.
                    for (int j = i; j < sortedTables.Count; j++)
                    {
                        var tmp = current;
                        current = sortedTables[j];
                        sortedTables[j] = tmp;
                    }
                    break;
                }

                sortedTables.Add(current);
            }

            return sortedTables;
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Runs tasks to help release unmanaged resources
        /// </summary>
        public void Dispose()
        {
            // Nothing to do
        }

        #endregion
    }
}
