/*
 * Builds tables into a PDF file. ProcessTable opens the single input file or starts an empty
 * document. ArrangeTables orders the TableBuilders collected in TableOptions, and CreateTables
 * inserts one new page per table and fills it with rows, cells and paragraphs in builder order.
 * The result is saved to the single file output, or back over the input file when no output is
 * given, and returned as one FileResult carrying that path.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Table Generator plugin
    /// </summary>
    public sealed class TableGenerator : IPlugin, IDisposable
    {
        /// <summary>
        /// Proceeds Process operation
        /// </summary>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException(StringDecryptor.fnyf(-1480430675), StringDecryptor.fnyf(-1480141227));
            }

            if (options is TableOptions)
            {
                return ProcessTable(options as TableOptions);
            }

            throw new InvalidOperationException(StringDecryptor.fnyf(-1480141218));
        }

        private ResultContainer ProcessTable(TableOptions options)
        {
            Document document;
            // One file input loads that file; no inputs gives an empty document, whose zero pages
            // make any explicit page number fail in ArrangeTables; any other input set throws.
            if (options.HasSingleFileInput())
                document = new Document(options.GetInputFilePath());
            else if (options.Inputs.Count == 0)
                document = new Document();
            else
            {
                throw new ArgumentException(StringDecryptor.fnyf(-1480143044));
            }

            document.hdil(ProcessingFlags.Words);

            CreateTables(ArrangeTables(options.GetTables(), document), document);

            string saveFile;
            // Only a single FileDataSource output is accepted; with no outputs the input file
            // itself is overwritten, and every other combination, including a stream output,
            // throws.
            if (options.Outputs.Count == 1)
            {
                FileDataSource saveTarget = options.Outputs[0] as FileDataSource;
                if (saveTarget == null)
                {
                    throw new ArgumentException(StringDecryptor.fnyf(-1480142924));
                }

                saveFile = saveTarget.Path;
                document.Save(saveFile);
            }
            else if (options.Outputs.Count == 0 && options.HasSingleFileInput())
            {
                saveFile = options.GetInputFilePath();
                document.Save(saveFile);
            }
            else
            {
                throw new ArgumentException(StringDecryptor.fnyf(-1480142924));
            }

            ResultContainer result = new ResultContainer();
            result.ResultCollection.Add(new FileResult(saveFile));
            
            return result;
        }

        private static void CreateTables(List<TableBuilder> builders, Document document)
        {
            for (int i = 0; i < builders.Count; i++)
            {
                TableBuilder tableBuilder = builders[i];

                // Tables without a page are appended at the current end. For the others, i counts
                // pages already inserted by earlier tables, since ArrangeTables puts every
                // page-numbered table first in page order. Example on a three-page document: a
                // table before page 2 goes in at 2, then a table after page 2 at i = 1 gets 2 + 1
                // + 1 = 4, right after the shifted original page.
                int insertPoint = tableBuilder.GetPageNumber() == null
                    ? document.Pages.Count + 1
                    : tableBuilder.GetPageNumber().Value + i + (tableBuilder.IsInsertingAfter() ? 1 : 0);

                Page page = document.Pages.Insert(insertPoint);

                Table table = new Table();
                foreach (TableRowBuilder tableRowBuilder in tableBuilder.GetRows())
                {
                    Row row = table.Rows.Add();
                    foreach (TableCellBuilder tableCellBuilder in tableRowBuilder.GetCells())
                    {
                        Cell cell = row.Cells.Add();
                        foreach (BaseParagraph paragraph in tableCellBuilder.GetParagraphs())
                        {
                            cell.Paragraphs.Add(paragraph);
                        }
                    }
                }

                page.Paragraphs.Add(table);
            }
        }

        private static List<TableBuilder> ArrangeTables(IEnumerable<TableBuilder> tables, Document d)
        {
            List<TableBuilder> list = new List<TableBuilder>();

            foreach (TableBuilder table in tables)
            {
                if (table.GetPageNumber() != null)
                {
                    int k = table.GetPageNumber().Value;

                    // Page numbers refer to the document as loaded, from 1 to its page count,
                    // before any table pages are inserted.
                    if (k < 1 || k > d.Pages.Count)
                    {
                        throw new ArgumentException(
                            String.Format(StringDecryptor.fnyf(-1480546169), k, d.Pages.Count));
                    }

                    TableBuilder item = table;
                    // Puts item in front of the first entry that has no page, a larger page, or
                    // the same page with an after-insert while item inserts before. The swap loop
                    // shifts the rest right by one, and the last displaced entry is appended
                    // below. Equal entries keep their input order, and page-less tables trail all
                    // numbered ones.
                    for (int i = 0; i < list.Count; i++)
                    {
                        TableBuilder t = list[i];

                        if (t.GetPageNumber() != null)
                        {
                            if (t.GetPageNumber().Value < k)
                                continue;

                            if ((t.GetPageNumber().Value == k) && (table.IsInsertingAfter() || !t.IsInsertingAfter()))
                                continue;
                        }

                        for (int j = i; j < list.Count; j++)
                        {
                            var tmp = item;
                            item = list[j];
                            list[j] = tmp;
                        }

                        break;
                    }

                    list.Add(item);
                }
                else
                {
                    list.Add(table);
                }
            }

            return list;
        }

        /// <summary>
        /// The class has no fields, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
