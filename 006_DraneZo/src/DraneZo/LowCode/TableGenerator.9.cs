/*
 * Builds tables from TableOptions into a document and saves it to a file. The target is the file
 * input if one is given, or a new empty document when there are no inputs. The builders are put in
 * placement order, and each then gets a newly inserted page holding its table. The result is saved
 * to the single file output, or over the input file when there are no outputs, and reported as one
 * file result.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public sealed class TableGenerator : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("options", nameof(options));
            }

            if (options is TableOptions opts)
            {
                return ProcessGenerateTable(options as TableOptions);
            }

            throw new InvalidOperationException("Unexpected options type");
        }

        private ResultContainer ProcessGenerateTable(TableOptions options)
        {
            Document existedDoc;

            if (options.IsFileInput() == true)
            {
                existedDoc = new Document(options.GetInputFilePath());
            }
            else if (options.Inputs.Count == 0)
            {
                existedDoc = new Document();
            }
            else
            {
                // Reached when inputs exist but are not a file input.
                throw new ArgumentException("insert page path has not been specified");
            }

            existedDoc.ActualFormat = ConversionMode2.TableGeneration;
            KnitseqenceFormation(JionTable(options.GetBuilders(), existedDoc), existedDoc);

            string savingPath;
            if (options.Outputs.Count == 1)
            {
                var inputData = options.Outputs[0] as FileDataSource;
                if (inputData == null)
                {
                    throw new ArgumentException("save file path has not been specified");
                }
                savingPath = inputData.Path;
                existedDoc.Save(savingPath);
            }
            else if (options.Outputs.Count == 0 && options.IsFileInput() == true)
            {
                // With no output given, the input file is overwritten in place.
                savingPath = options.GetInputFilePath();
                existedDoc.Save(savingPath);
            }
            else
            {
                throw new ArgumentException("save file path has not been specified");
            }

            var result = new ResultContainer() { ResultCollection = { new FileResult(savingPath) } };
            return result;
        }

        private static void KnitseqenceFormation(List<TableBuilder> builders, Document document)
        {
            for (int j = 0; j < builders.Count; j++)
            {
                var table = builders[j];
                int pageNumber;

                if (!table.GetStartPage().HasValue)
                {
                    // An unplaced table is appended as the last page. Each insert adds a page, so
                    // the next unplaced table lands after this one.
                    pageNumber = document.Pages.Count + 1;
                }
                else
                {
                    // j counts the tables inserted before this one, and each of them shifted later
                    // pages down by one; JionTable puts every placed table first. Example: with 3
                    // pages, A after page 1 and B before page 3 give A 1 + 0 + 1 = 2 and B 3 + 1 +
                    // 0 = 4, which is where old page 3 now sits.
                    pageNumber = table.GetStartPage().Value + j + (table.IsInsertAfter() == true ? 1 : 0);
                }

                var newPage = document.Pages.Insert(pageNumber);
                Table newTable;
                newTable = new Table();

                foreach (var rowBuilder in table.GetRows())
                {
                    var row = newTable.Rows.Add();
                    foreach (var cellBuilder in rowBuilder.GetCells())
                    {
                        var cell = row.Cells.Add();
                        foreach (var paragraph in cellBuilder.GetParagraphs())
                        {
                            cell.Paragraphs.Add(paragraph);
                        }
                    }
                }

                newPage.Paragraphs.Add(newTable);
            }
        }

        /// <summary>
        /// Orders the builders by insertion. Placed tables are sorted by start page, and at the
        /// same page the "before" tables come ahead of the "after" ones; otherwise arrival order is
        /// kept. Unplaced tables stay after every placed one, in their own order.
        /// </summary>
        private static List<TableBuilder> JionTable(IEnumerable<TableBuilder> builders, Document document)
        {
            var tableDic = new List<TableBuilder>();

            foreach (var table in builders)
            {
                if (table.GetStartPage() != null)
                {
                    var tableInsertPage = table.GetStartPage().Value;
                    // Start pages are checked against the page count before any table page is
                    // inserted.
                    if (tableInsertPage < 1 || tableInsertPage > document.Pages.Count)
                        throw new ArgumentException(
                            $"Table sequence start with {tableInsertPage} instertion, need a page count greater than or equal to 1 and less than {document.Pages.Count}");

                    var temptable = table;
                    for (int i = 0; i < tableDic.Count; i++)
                    {
                        var comparedTable = tableDic[i];
                        if (comparedTable.GetStartPage() != null &&
                            (comparedTable.GetStartPage().Value < tableInsertPage ||
                             comparedTable.GetStartPage().Value == tableInsertPage &&
                             (table.IsInsertAfter() || !comparedTable.IsInsertAfter())))
                            continue;

                        // Shifts the entries from position i one step right by swapping. The last
                        // one is left in temptable and appended below.
                        for (int j = i; j < tableDic.Count; j++)
                        {
                            var replacedTable = temptable;
                            temptable = tableDic[j];
                            tableDic[j] = replacedTable;
                        }

                        break;
                    }

                    tableDic.Add(temptable);
                    continue;
                }

                tableDic.Add(table);
            }

            return tableDic;
        }

        public void Dispose()
        {
        }
    }
}
