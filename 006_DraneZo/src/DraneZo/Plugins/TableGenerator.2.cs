/*
 * Builds tables into a PDF document. ProcessTable loads the input file or starts an empty
 * document, GroupInsertPositions orders the table builders by requested page, and
 * GenerateDocumentFromDataTable inserts one new page per table and fills it with rows, cells and
 * paragraphs. The result is saved to the single file output, or back over the input file when no
 * output is given.
 */
namespace DraneZo.Plugins
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public sealed class TableGenerator : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null) throw new ArgumentException("options must be defined", "options");

            if (options is TableOptions)
            {
                return ProcessTable(options as TableOptions);
            }

            throw new InvalidOperationException(ResourceStrings.GetText(-924020789));
        }

        private ResultContainer ProcessTable(TableOptions options)
        {
            Document document;

            // Only a file input or no input at all is accepted; with no input, every positioned
            // table fails validation, because the new document has zero pages.
            if (options.HasFileInput())
            {
                document = new Document(options.GetFilePath());
            }
            else if(options.Inputs.Count == 0)
            {
                document = new Document();
            }
            else
            {
                throw new ArgumentException("Other inputs is unavailable for TableGenerator");
            }

            document.SetAssemblyInfo(AssemblyInfo.TableGenerator);
            GenerateDocumentFromDataTable(GroupInsertPositions(options.GetTableBuilders(), document), document);
            string outputFilePath;
            if (options.Outputs.Count == 1)
            {
                var ds = options.Outputs[0] as FileDataSource;
                if (ds == null)
                {
                    throw new ArgumentException("Only one file output option is available");
                }

                outputFilePath = ds.Path;
                document.Save(outputFilePath);
            }
            else if (options.Outputs.Count == 0 && options.HasFileInput())
            {
                outputFilePath = options.GetFilePath();
                document.Save(outputFilePath);
            }
            else
            {
                throw new ArgumentException("Only one file output option is available");
            }
            return new ResultContainer {ResultCollection = { new FileResult(outputFilePath) } };
        }

        private static void GenerateDocumentFromDataTable(List<TableBuilder> groupedList, Document document)
        {
            for (int index = 0; index < groupedList.Count; index++)
            {
                TableBuilder group = groupedList[index];
                Table table;
                // Unpositioned tables are appended after the last page. Positioned ones add their
                // list index, because each earlier entry has already inserted a page at or before
                // this spot, and "after" adds one more. Example with 3 pages ordered [before 1,
                // after 2, unpositioned]: 1+0+0 = 1, then 2+1+1 = 4, then 5+1 = 6.
                int pageIndex = (!group.GetInsertPage().HasValue) 
                    ? document.Pages.Count + 1
                    : (group.GetInsertPage().Value + index + ((group.GetInsertAfter())?1:0));
                Page page = document.Pages.Insert(pageIndex);
                table = new Table();

                foreach (TableRowBuilder r in group.GetRows())
                {
                    Row row = table.Rows.Add();
                    foreach (TableCellBuilder c in r.GetCells())
                    {
                        Cell cell = row.Cells.Add();
                        foreach (BaseParagraph p in c.GetParagraphs())
                        {
                            cell.Paragraphs.Add(p);
                        }
                    }
                }

                page.Paragraphs.Add(table);
            }
        }

        private static List<TableBuilder> GroupInsertPositions(IEnumerable<TableBuilder> tables, Document inputDocument)
        {
            // Puts positioned tables in ascending page order ahead of all unpositioned ones, which
            // keep their call order.
            var result = new List<TableBuilder>();

            foreach (TableBuilder t in tables)
            {
                if (t.GetInsertPage() != null)
                {
                    // Page numbers are 1-based and must name an existing page of the input
                    // document.
                    int index = t.GetInsertPage().Value;
                    if (index < 1 || index > inputDocument.Pages.Count)
                    {
                        throw new ArgumentException(string.Format("Invalid index {0} for {1}-paged document", index, inputDocument.Pages.Count));
                    }
                    var r = t;
                    for (int i = 0; i < result.Count;i++)
                    {
                        TableBuilder sortedGroup = result[i];
                        // Finds the first entry that is unpositioned or at the same or a later
                        // page. At an equal page the new table goes ahead only if it is "before"
                        // and the existing one is "after", so equal positions keep call order.
                        if (sortedGroup.GetInsertPage() == null || sortedGroup.GetInsertPage().Value >= index)
                        {
                            if (sortedGroup.GetInsertPage()!=null && sortedGroup.GetInsertPage().Value == index && (t.GetInsertAfter() || !sortedGroup.GetInsertAfter()))
                            {
                                continue;
                            }

                            // Shifts entries from i one place right and puts t at i; the last
                            // entry ends up in r and is appended below. Example: [A(after 2), B]
                            // plus C(before 1) becomes [C, A, B].
                            for (int j = i; j < result.Count; j++)
                            {
                                TableBuilder tb = r;
                                r = result[j];
                                result[j] = tb;
                            }

                            break;
                        }
                    }

                    result.Add(r);
                }
                else
                {
                    result.Add(t);
                }
            }

            return result;
        }

        public void Dispose()
        {
        }
    }
}
