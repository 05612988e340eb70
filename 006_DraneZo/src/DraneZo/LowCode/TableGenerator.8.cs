/*
 * Builds tables from TableOptions into a PDF and saves the result as a file. GenerateTable opens
 * the input file, or starts an empty document when there are no inputs. It orders the tables with
 * SortTables, then AddTables puts each table on its own new page. The document is saved to the
 * single file output, or back over the input file when no output is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Text;
using DraneZo.LowCode;

namespace DraneZo.LowCode
{
    public sealed class TableGenerator : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null) throw new ArgumentException("Can't accept null reference for settings", "options");

            if (options is not TableOptions settings)
                throw new InvalidOperationException("Neither `settings` parameter nor `options` property is set to valid tableOptions instance");

            return GenerateTable((object)options as TableOptions);
        }

        private ResultContainer GenerateTable(TableOptions options)
        {
            Document doc;
            // A file input is opened for editing; with no inputs at all a blank document is
            // created; any other input setup is refused.
            if (options.HasFileInput())
                doc = new Document(options.GetFilePath());
            else if (options.Inputs.Count == 0)
                doc = new Document();
            else
                throw new ArgumentException($"There is not valid settings for creating PDF document for the Table Generator");
            doc.BindLicense(CachedResource.CreateDocumentAsController);

            // Sorting must happen first, because AddTables computes each page index from the
            // table's position in the sorted list.
            AddTables(SortTables(options.GetTables(), doc), doc);

            string savePath;
            // Exactly one output must be a file; with no output the input file is overwritten;
            // every other case throws.
            if (options.Outputs.Count == 1)
            {
                if (options.Outputs[0] is not FileDataSource fileOutput)
                    throw new ArgumentException($"Table generator only works with PDF files");

                savePath = fileOutput.Path;
                doc.Save(savePath);
            }
            else if (options.Outputs.Count == 0 && options.HasFileInput())
            {
                savePath = options.GetFilePath();
                doc.Save(savePath);
            }
            else
            {
                throw new ArgumentException($"Table generator only works with PDF files");
            }

            return new ResultContainer()
            {
                ResultCollection = { new FileResult(savePath) }
            };
        }

        private static void AddTables(List<TableBuilder> tables, Document doc)
        {
            for (var i = 0; i < tables.Count; i++)
            {
                var table = tables[i];
                // Index i counts the pages already inserted before this table, since sorting
                // places them at or before its page. For example, with 3 pages, table A before
                // page 2 (i = 0) goes in at 2. Table B after page 2 (i = 1) goes in at 2 + 1 + 1 =
                // 4, just after the shifted original page 2. Tables without a page are appended at
                // the end.
                var insertIndex = table.GetPageNumber() is { } pageNumber
                    ? pageNumber + i + (table.GetInsertAfter() ? 1 : 0)
                    : doc.Pages.Count + 1;
                var page = doc.Pages.Insert(insertIndex);

                var pdfTable = new Table();
                foreach (var row in table.GetRows())
                {
                    var addedRow = pdfTable.Rows.Add();
                    foreach (var cell in row.GetCells())
                    {
                        var addedCell = addedRow.Cells.Add();
                        foreach (var paragraph in cell.GetParagraphs())
                            addedCell.Paragraphs.Add(paragraph);
                    }
                }

                page.Paragraphs.Add(pdfTable);
            }
        }

        private static List<TableBuilder> SortTables(IEnumerable<TableBuilder> tables, Document doc)
        {
            var sortedTables = new List<TableBuilder>();

            foreach (var table in tables)
            {
                // Tables without a page keep their relative order, but each later table that has a
                // page is inserted ahead of them, so all page-bound tables come first.
                if (table.GetPageNumber() is not { } insertPage)
                {
                    sortedTables.Add(table);
                    continue;
                }

                // The bounds are checked against the page count before any page is inserted: valid
                // pages are 1 through Count.
                if (insertPage < 1 || insertPage > doc.Pages.Count)
                    throw new ArgumentException($"The page number {insertPage} is out of document bounds (1 - {doc.Pages.Count})");

                var tempTable = table;
                for (int i = 0; i < sortedTables.Count; i++)
                {
                    var newTable = sortedTables[i];

                    if (newTable.GetPageNumber() is { } nextInsertPage)
                    {
                        // The search skips tables on lower pages. On the same page, before-tables
                        // precede after-tables, and tables in the same mode keep the order they
                        // were added.
                        if (nextInsertPage < insertPage) 
                            continue;

                        if (nextInsertPage == insertPage && (table.GetInsertAfter() || !newTable.GetInsertAfter())) 
                            continue;
                    }

                    // This shifts the elements from i onward one place right while storing the new
                    // table at i. The displaced last element ends up in tempTable and is appended
                    // below.
                    for (int j = i; j < sortedTables.Count; j++)
                    {
                        var buf = tempTable;
                        tempTable = sortedTables[j];
                        sortedTables[j] = buf;
                    }

                    break;
                }

                sortedTables.Add(tempTable);
            }

            return sortedTables;
        }

        public void Dispose()
        {
            
        }
    }
}
