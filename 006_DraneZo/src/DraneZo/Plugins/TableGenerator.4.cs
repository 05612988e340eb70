/*
 * Inserts generated tables into a PDF document as new pages and saves the result to a file.
 * process uses an existing input file or, when there are no inputs, a new empty document.
 * prepareTables orders the table builders by requested page and position, and generatePages then
 * inserts one new page per builder in that order, filling a Table from the builder's rows, cells
 * and paragraphs. The document is saved either to the single file output or, when there are no
 * outputs, back over the input file, and that path is returned as the only FileResult.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// This plug-in creates an ordered table using its rows and cells.
    /// </summary>
    public sealed class TableGenerator : IPlugin, IDisposable
    {
        /// <summary>
        /// Generates PDF document based on provided options.
        /// </summary>
        /// <param name="options">Options.</param>
        /// <returns>Process result.</returns>
        /// <exception cref="ArgumentException">Provided options are invalid.</exception>
        /// <exception cref="InvalidOperationException">This plug-in supports only <see cref="TableOptions"/> options.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("Invalid options.", nameof(options));
            }

            if (options is TableOptions)
            {
                return this.process(options as TableOptions);
            }

            throw new InvalidOperationException("This plug-in supports only TableOptions");
        }

        private ResultContainer process(TableOptions options)
        {
            Document document;
            // Only two input shapes are accepted: an input file path, or no inputs at all.
            if (options.IsInputFilePresent())
            {
                document = new Document(options.InputPath());
            }
            else if (options.Inputs.Count == 0)
            {
                document = new Document();
            }
            else
            {
                throw new ArgumentException("One of input should be path to the document, another one must be empty.");
            }

            document.setSource(DocumentOption.AfterTableGeneration);
            // Tables are ordered before any page is inserted, because generatePages derives each
            // insert index from the table's list position.
            generatePages(prepareTables(options.GetTableBuilders(), document), document);

            string resultPath;
            // A single output must be a file; with no outputs the input file is overwritten, and
            // any other combination fails.
            if (options.Outputs.Count == 1)
            {
                FileDataSource dataSource = options.Outputs[0] as FileDataSource;
                if (dataSource == null)
                {
                    throw new ArgumentException(Extensions.WrongOutputComparisonMessage);
                }

                resultPath = dataSource.Path;
                document.Save(resultPath);
            }
            else if (options.Outputs.Count == 0 && options.IsInputFilePresent())
            {
                resultPath = options.InputPath();
                document.Save(resultPath);
            }
            else
            {
                throw new ArgumentException(Extensions.WrongOutputComparisonMessage);
            }

            return new ResultContainer()
            {
                ResultCollection = { new FileResult(resultPath) }
            };
        }

        // Inserts a new page with the generated table for each table builder.
        private static void generatePages(List<TableBuilder> insertTables, Document document)
        {
            for (int i = 0; i < insertTables.Count; i++)
            {
                var tableBuilder = insertTables[i];
                var page = tableBuilder.GetPageNumber();
                // A set IsInsertBefore flag (set by InsertPageAfter) adds one, so a table for page
                // 2 at list position 0 goes to index 3, after page 2; a clear flag puts it at
                // index 2, before page 2. Adding i counts the pages already inserted for earlier
                // list entries. A builder with no page number is appended at Pages.Count + 1.
                var pageIndex = page.HasValue ? page.Value + i + (tableBuilder.IsInsertBefore() ? 1 : 0) : document.Pages.Count + 1;
                var pageVirtual = document.Pages.Insert(pageIndex);

                var aspTable = new Table();
                foreach (var tableRow in tableBuilder.GetRowBuilders())
                {
                    // Rows, cells and paragraphs keep the order in which they were added to their
                    // builders.
                    var aspRow = aspTable.Rows.Add();
                    foreach (var tableCell in tableRow.GetCells())
                    {
                        var aspCell = aspRow.Cells.Add();
                        foreach (var paragraph in tableCell.GetParagraphs())
                        {
                            aspCell.Paragraphs.Add(paragraph);
                        }
                    }
                }

                // The finished table becomes a paragraph of the newly inserted page.
                pageVirtual.Paragraphs.Add(aspTable);
            }
        }

        // This method returns an ordered list of tables
        private static List<TableBuilder> prepareTables(IEnumerable<TableBuilder> tableGenerators, Document document)
        {
            List<TableBuilder> tables = new List<TableBuilder>();

            foreach (var tableGenerator in tableGenerators)
            {
                // Builders without a page number keep their arrival order and skip the range
                // check.
                if (tableGenerator.GetPageNumber() == null)
                {
                    tables.Add(tableGenerator);
                    continue;
                }

                var page = tableGenerator.GetPageNumber().Value;
                // The page must exist in the loaded document, from 1 to Pages.Count, so a new
                // empty document rejects every page number.
                if (page < 1 || page > document.Pages.Count)
                {
                    throw new ArgumentException(string.Format("Wrong page number \'{0}\'. Number should be from 1 to {1}.", page, document.Pages.Count));
                }

                var second = tableGenerator;
                // The loop finds the first entry that must come after the new builder. Entries
                // with a smaller page are passed. Entries with the same page are passed unless the
                // new builder has a clear IsInsertBefore flag and the entry's flag is set. Entries
                // without a page number stop the search, so numbered builders land before
                // unnumbered ones.
                for (int i = 0; i < tables.Count; i++)
                {
                    var item = tables[i];
                    if (item.GetPageNumber() != null)
                    {
                        if (item.GetPageNumber().Value < page)
                        {
                            continue;
                        }

                        if (item.GetPageNumber().Value == page && (tableGenerator.IsInsertBefore() || (!item.IsInsertBefore())))
                        {
                            continue;
                        }
                    }

                    // Entries from i onward move one place right while second carries the
                    // displaced one. For example, placing B into [A, C] at 0 gives [B, A], leaves
                    // C in second, and the append below yields [B, A, C].
                    for (var j = i; j < tables.Count; j++)
                    {
                        var temp = second;
                        second = tables[j];
                        tables[j] = temp;
                    }

                    break;
                }

                // If no slot was found, second is still the new builder, and it is appended at the
                // end.
                tables.Add(second);
            }

            return tables;
        }

        public void Dispose()
        {
        }
    }
}
