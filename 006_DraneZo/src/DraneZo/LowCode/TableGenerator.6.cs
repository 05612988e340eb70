/*
 * Adds tables to an existing or empty document and saves it, placing each table on its own newly
 * inserted page. Process accepts only TableOptions. CreateTables opens the single input file or
 * starts a blank document, orders the table builders with Sort, then inserts a page and builds a
 * table for each one. It saves to the single output file or, when there are no outputs, back over
 * the input file, and returns one FileResult with that path.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class TableGenerator : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null) throw new ArgumentException("The options is null.", "options");
            if (options is TableOptions) return CreateTables((TableOptions) options);
            throw new InvalidOperationException("The options is wrong.");
        }

        private ResultContainer CreateTables(TableOptions pluginOptions)
        {
            Document doc;
            // A file input opens that file and no inputs start a blank document; any other input
            // shape is rejected.
            if (pluginOptions.HasFileInput())
                doc = new Document(pluginOptions.GetInputFilePath());
            else if (pluginOptions.Inputs.Count == 0)
                doc = new Document();
            else
                throw new ArgumentException("Wrong input data.");

            doc.SetDocumentOption(DocumentOption.TableGenerator);
            // Sorting has to come first because each inserted page shifts the numbers of later
            // pages.
            CreateTables(Sort(pluginOptions.GetTableBuilders(), doc), doc);

            string fileName;
            if (pluginOptions.Outputs.Count == 1)
            {
                var outFile = pluginOptions.Outputs[0] as FileDataSource;
                if (outFile == null) throw new ArgumentException("Wrong output file.");
                fileName = outFile.Path;
                doc.Save(fileName);
            }
            else if (pluginOptions.Outputs.Count == 0 && pluginOptions.HasFileInput())
            {
                fileName = pluginOptions.GetInputFilePath();
                doc.Save(fileName);
            }
            else
            {
                throw new ArgumentException("Wrong output file.");
            }

            return new ResultContainer { ResultCollection = { new FileResult(fileName) } };
        }

        private static void CreateTables(List<TableBuilder> tables, Document doc)
        {
            for (int i = 0; i < tables.Count; i++)
            {
                var tableBuilder = tables[i];
                Table table;
                // The lifted int? sum is null when no page was set, so the ?? appends after the
                // current last page. Otherwise the i earlier insertions are added to the page
                // number, plus one for "after". For example, two tables both after page 2 land at
                // 2+0+1=3 and then 2+1+1=4.
                int targetPage = tableBuilder.GetInsertPage() + i + (tableBuilder.GetInsertAfter() ? 1 : 0) ?? doc.Pages.Count + 1;
                var page = doc.Pages.Insert(targetPage);
                table = new Table();
                foreach (var row in tableBuilder.GetRows())
                {
                    var tableRow = table.Rows.Add();
                    foreach (var cell in row.GetCells())
                    {
                        var tableCell = tableRow.Cells.Add();
                        foreach (var paragraph in cell.GetParagraphs()) tableCell.Paragraphs.Add(paragraph);
                    }
                }

                // The finished table goes onto the page that was just inserted for it.
                page.Paragraphs.Add(table);
            }
        }

        /// <summary>
        /// Insertion sort of the builders. Positioned tables come first in ascending page order,
        /// and on the same page "before" tables precede "after" tables. Equal keys keep the order
        /// they were added. Tables without a page stay last, in the order they were added.
        /// </summary>
        private static List<TableBuilder> Sort(IEnumerable<TableBuilder> list, Document doc)
        {
            var sortedList = new List<TableBuilder>();
            foreach (var item in list)
            {
                if (item.GetInsertPage() == null)
                {
                    sortedList.Add(item);
                    continue;
                }

                var i1 = item.GetInsertPage().Value;
                // Allowed pages run from 1 to the page count, so a blank new document with zero
                // pages rejects any explicit page.
                if (i1 < 1 || i1 > doc.Pages.Count)
                    throw new ArgumentException(
                        string.Format(
                            "The value of InsertPage {0} is incorrect as target document has only {1} pages",
                            i1, doc.Pages.Count));
                var newItem = item;
                for (var i2 = 0; i2 < sortedList.Count; i2++)
                {
                    var s2 = sortedList[i2];
                    if (s2.GetInsertPage() != null)
                    {
                        int i2Page = s2.GetInsertPage().Value;
                        if (i2Page < i1) continue;
                        // Skip past s2 when it belongs earlier: same page and either this item
                        // goes after, or both go before.
                        if (i1 == i2Page && (item.GetInsertAfter() || !s2.GetInsertAfter())) continue;
                    }

                    // Rotates the tail right by one: newItem takes slot j and carries the
                    // displaced element forward. Example: inserting X at slot 1 of [A,B,C] gives
                    // [A,X,B] with C left in newItem, and the Add below makes [A,X,B,C].
                    for (var j = i2; j < sortedList.Count; j++)
                    {
                        var temp = newItem;
                        newItem = sortedList[j];
                        sortedList[j] = temp;
                    }

                    break;
                }

                sortedList.Add(newItem);
            }

            return sortedList;
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
