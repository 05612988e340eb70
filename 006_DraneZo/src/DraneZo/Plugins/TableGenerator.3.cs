/*
 * Adds tables built through TableOptions to a PDF, putting each table on its own newly inserted
 * page. processTable loads the first input file, or starts an empty document when there are no
 * inputs. It reorders the builders with getCorrectedOrder, then lets configurePages insert the
 * pages and fill them. The result is saved to the single file output, or back over the input file
 * when no output is given. The page arithmetic in configurePages depends on the order that
 * getCorrectedOrder produces, so these two must run in that sequence.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Main class for PDF Table generator (Organizer) plugin.
    /// </summary>
    public sealed class TableGenerator : IPlugin, IDisposable
    {
        /// <summary>
        /// Process table generator options.
        /// </summary>
        /// <param name="options">Table complement.</param>
        /// <returns>ResultContainer.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            
            if (options == null)
            {
                throw new ArgumentException("Options are incorrect.", "options");
            }

            if (options is TableOptions)
            {
                return processTable(options as TableOptions);
            }

            throw new InvalidOperationException("Unknown options.");
        }

        private ResultContainer processTable(TableOptions options)
        {
            Document document;
            // Inputs that exist but are not files are rejected. Only the case of no inputs at all
            // falls back to a blank document.
            if (options.HasFileInput())
            {
                document = new Document(options.GetFirstInputPath());
            }
            else
            {
                if (options.Inputs.Count == 0)
                {
                    document = new Document();
                }
                else
                {
                    throw new ArgumentException("There is no source file or document to load from it.");
                }
            }

            document.SetLicense(DocumentFlags.TableGenerator);

            configurePages(getCorrectedOrder(options.GetTableBuilders(), document), document);

            string path;
            // A single output must be a FileDataSource. With no outputs, the input file is
            // overwritten. Any other combination throws.
            if (options.Outputs.Count == 1)
            {
                var fileDataSource = options.Outputs[0] as FileDataSource;
                if (fileDataSource == null)
                {
                    throw new ArgumentException("Could not save file");
                }
                path = fileDataSource.Path;
                document.Save(path);
            }
            else if (options.Outputs.Count == 0 && options.HasFileInput())
            {
                path = options.GetFirstInputPath();
                document.Save(path);
            }
            else
            {
                throw new ArgumentException("Could not save file");
            }

            return new ResultContainer { ResultCollection = { new FileResult(path) } };
        }

        private static void configurePages(List<TableBuilder> tables, Document document)
        {
            for (var i = 0; i < tables.Count; i++)
            {
                var builder = tables[i];

                // Tables with a page number come first in the list, so i counts the pages already
                // inserted ahead of this one. Example: a 3-page document with A after page 1 and B
                // before page 3 gives A at 1+0+1=2. Original page 3 is then at 4, and B goes to
                // 3+1+0=4. Tables without a page number are appended at Count+1.
                var pageNumber = builder.GetInsertPage() == null
                    ? document.Pages.Count + 1
                    : builder.GetInsertPage().Value + i + (builder.GetInsertAfter() ? 1 : 0);

                var page = document.Pages.Insert(pageNumber);

                var table = new DraneZo.Table();
                foreach (var row in builder.GetRows())
                {
                    var tableRow = table.Rows.Add();
                    foreach (var cell in row.GetCells())
                    {
                        var tableCell = tableRow.Cells.Add();
                        foreach (var paragraph in cell.GetParagraphs())
                        {
                            tableCell.Paragraphs.Add(paragraph);
                        }
                    }
                }

                page.Paragraphs.Add(table);
            }
        }

        private static List<TableBuilder> getCorrectedOrder(IEnumerable<TableBuilder> tables, Document document)
        {
            var correctedTablesOrder = new List<TableBuilder>();
            foreach (var table in tables)
            {
                if (table.GetInsertPage() != null)
                {
                    var pageNumber = table.GetInsertPage().Value;
                    // The page is checked against the document's page count before any table page
                    // is inserted, so valid values are 1 through that original count.
                    if (pageNumber < 1 || pageNumber > document.Pages.Count)
                    {
                        throw new System.ArgumentException(string.Format("Wrong page number {0}. Document has {1} pages.", pageNumber, document.Pages.Count));
                    }
                    var tableEnum = table;
                    // This keeps the tables that have a page number sorted by page, and places
                    // each new one before the first entry that belongs after it. A table without a
                    // page number never causes a skip, so pinned tables end up ahead of every
                    // unpinned one.
                    for (var i = 0; i < correctedTablesOrder.Count; i++)
                    {
                        var tableToCompare = correctedTablesOrder[i];
                        if (tableToCompare.GetInsertPage() != null)
                        {
                            if (tableToCompare.GetInsertPage().Value < pageNumber)
                            {
                                continue;
                            }
                            // On the same page, a before-table is placed ahead of an existing
                            // after-table. Otherwise the new table goes behind the entries already
                            // there, so addition order is kept.
                            if (tableToCompare.GetInsertPage().Value == pageNumber && (table.GetInsertAfter() || !tableToCompare.GetInsertAfter()))
                            {
                                continue;
                            }
                        }
                        // Shifts entries from i onward right by one, putting the new table at i.
                        // The displaced last entry is carried in tableEnum and appended below.
                        for (var j = i; j < correctedTablesOrder.Count; j++)
                        {
                            var temp = tableEnum;
                            tableEnum = correctedTablesOrder[j];
                            correctedTablesOrder[j] = temp;
                        }
                        break;
                    }
                    correctedTablesOrder.Add(tableEnum);
                }
                else
                {
                    correctedTablesOrder.Add(table);
                }
            }

            return correctedTablesOrder;
        }

        public void Dispose()
        { }
    }
}
