/*
 * Builds tables and writes them into a PDF file. Process checks the options type and RunProcedure
 * then opens the input file or starts a blank document. OrderBy sorts the table builders by target
 * page, and GenerateTables puts each table on a newly inserted page. The document is then saved to
 * the one file output or back over the input file, and that path is returned as a FileResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Class TableGenerator - for table generation
    /// </summary>
    /// <seealso cref="DraneZo.LowCode.IPlugin" />
    public sealed class TableGenerator : IPlugin, IDisposable
    {
        /// <summary>
        /// Processes the specified options.
        /// </summary>
        /// <param name="options">TableOptions</param>
        /// <returns>ResultContainer</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(ResourceStrings.OperationOptionsCouldBeNull, nameof(options));

            if (options is TableOptions)
                return RunProcedure(options as TableOptions);
            else
                throw new InvalidOperationException(ResourceStrings.NotSupportedGenerateOperation);
        }

        private ResultContainer RunProcedure(TableOptions tableOptions)
        {
            Document document;
            if(tableOptions.HasFileInput())
            {
                document = new Document(tableOptions.GetInputFilePath());
            }
            else
            {
                // Inputs that exist but are not a file are rejected; a blank document is used only
                // when there are no inputs at all.
                if (tableOptions.Inputs.Count > 0)
                    throw new ArgumentException(ResourceStrings.InputDocumentNotSpecified);
                document = new Document();
            }

            document.IncreaseVersion(DocumentAction.TableGenerator);

            // OrderBy must run before any page is inserted, because it checks page numbers against
            // the document's current page count.
            GenerateTables(OrderBy(tableOptions.GetTableBuilders(), document), document);

            string tablesFile;
            // The output is either exactly one file path, or nothing when the input is a file, in
            // which case the input file is overwritten; anything else throws.
            if (tableOptions.Outputs.Count == 1)
            {
                if (!(tableOptions.Outputs[0] is FileDataSource fileDataSource))
                {
                    throw new ArgumentException(ResourceStrings.OutputOperationNotSpecified);
                }
                tablesFile = fileDataSource.Path;
                document.Save(tablesFile);
            }
            else if (tableOptions.Outputs.Count == 0 && tableOptions.HasFileInput())
            {
                tablesFile = tableOptions.GetInputFilePath();
                document.Save(tablesFile);
            }
            else
            {
                throw new ArgumentException(ResourceStrings.OutputOperationNotSpecified);
            }
            var resultContainer = new ResultContainer {ResultCollection = {new FileResult(tablesFile)}};
            return resultContainer;
        }

        private static void GenerateTables(List<TableBuilder> tables, Document document)
        {
            for (var i = 0; i < tables.Count; i++)
            {
                var tableBuilder = tables[i];
                // The index i makes up for pages inserted by earlier tables: two tables set after
                // page 2 get 2+0+1=3 and 2+1+1=4, so they keep their order. A table without a page
                // is appended.
                var pageNumber = tableBuilder.GetInsertPage() != null
                    ? tableBuilder.GetInsertPage().Value + i + (tableBuilder.IsInsertAfter() ? 1 : 0)
                    : document.Pages.Count + 1;

                var page = document.Pages.Insert(pageNumber);

                var table = new Table();

                foreach (var tableRow in tableBuilder.GetRows())
                {
                    var row = table.Rows.Add();
                    foreach (var tableCell in tableRow.GetCells())
                    {
                        var cell = row.Cells.Add();
                        foreach (var paragraph in tableCell.GetParagraphs())
                        {
                            cell.Paragraphs.Add(paragraph);
                        }
                    }
                }

                page.Paragraphs.Add(table);
            }
        }

        /// <summary>
        /// Puts builders with a page first, sorted by page, with "before" ahead of "after" on the
        /// same page and ties in call order; builders without a page follow in call order.
        /// </summary>
        private static List<TableBuilder> OrderBy(IEnumerable<TableBuilder> tables, Document document)
        {
            var result = new List<TableBuilder>();

            foreach (var tableBuilder in tables)
            {
                if (tableBuilder.GetInsertPage() != null)
                {
                    var pageNumber = tableBuilder.GetInsertPage().Value;
                    // Valid pages run from 1 to the page count, so 0 or Count+1 throws.
                    if (pageNumber < 1 || pageNumber > document.Pages.Count)
                    {
                        throw new ArgumentException(string.Format(ResourceStrings.NotValidPageNumber, pageNumber, document.Pages.Count)); 
                    }

                    var firstFit = tableBuilder;

                    // Finds the first entry that must follow the new builder: one without a page,
                    // a higher page, or an "after" entry on the same page when the new one is
                    // "before".
                    for (var i = 0; i < result.Count; i++)
                    {
                        var tb = result[i];

                        if (tb.GetInsertPage() != null)
                        {
                            if (tb.GetInsertPage().Value < pageNumber)
                            {
                                continue;
                            }

                            if (tb.GetInsertPage().Value == pageNumber)
                            {
                                if (tableBuilder.IsInsertAfter() || !tb.IsInsertAfter())
                                {
                                    continue;
                                }
                            }
                        }

                        // The new builder lands at i, each later entry moves one place right, and
                        // the last ends in firstFit.
                        for (var j = i; j < result.Count; j++)
                        {
                            var help = firstFit;
                            firstFit = result[j];
                            result[j] = help;
                        }

                        break;
                    }

                    result.Add(firstFit);
                }
                else
                {
                    result.Add(tableBuilder);
                }
            }

            return result;
        }

        /// <summary>
        /// Releases the resources used by the generator.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
