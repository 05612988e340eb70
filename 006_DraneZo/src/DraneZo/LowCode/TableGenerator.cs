using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.LowCode;

/// <summary>
/// Represents the plugin that generates tables into the document.
/// </summary>
public sealed class TableGenerator : IPlugin, IDisposable
{
    /// <summary>
    /// Generates document with tables.
    /// </summary>
    /// <param name="options"><see cref="T:DraneZo.LowCode.TableOptions" />.</param>
    /// <returns>A <see cref="IOperationResult" /> indicating the success or failure of the operation. The result object typically contains metadata or an identifier for the generated resource, such as a table ID or location.</returns>
    /// <exception cref="ArgumentException"><paramref name="options" /> is null.</exception>
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
            throw new ArgumentException($"{nameof(options)} cannot be null.", nameof(options));
        if (options is not TableOptions generatorOptions)
            throw new InvalidOperationException("Options are not defined or are not a valid TableGenerator options.");

        return GenerateTables(generatorOptions);
    }

    private ResultContainer GenerateTables(TableOptions tableOptions)
    {
        Document doc;

        // A file input is opened as is; with no inputs at all a blank document is started, and any
        // other input kind is rejected.
        if (tableOptions.HasFileInput())
        {
            doc = new Document(tableOptions.GetFirstInputPath());
        }
        else if (tableOptions.Inputs.Count == 0)
        {
            doc = new Document();
        }
        else
        {
            throw new ArgumentException("Input must be a file path or one of the stream data sources.");
        }

        doc.SetOutputFormat(ProcessingFlags.TableGenerator);

        // Generates tables into document
        GenerateTables(ValidateTableBuilders(tableOptions.GetTableBuilders(), doc), doc);

        // Saves the document into output
        string path;
        // With exactly one output it must be a file; with none the input file is overwritten, and
        // with no inputs at all that path fails too.
        if (tableOptions.Outputs.Count == 1)
        {
            // Saves into output as output file
            if (tableOptions.Outputs[0] is not FileDataSource output)
            {
                throw new ArgumentException("To save the result as file set FileDataSource for one of the outputs. " +
                                            "To save the result as stream set StreamDataSource for one of the outputs.");
            }
            path = output.Path;
            doc.Save(path);
        }
        else if (tableOptions.Outputs.Count == 0 && tableOptions.HasFileInput())
        {
            // Saves into input file. Overwrite the input
            path = tableOptions.GetFirstInputPath();
            doc.Save(path);
        }
        else
        {
            throw new ArgumentException("To save the result as file set FileDataSource for one of the outputs. " +
                                        "To save the result as stream set StreamDataSource for one of the outputs.");
        }

        // Gets result
        return new ResultContainer
        {
            ResultCollection = { new FileResult(path) }
        };
    }

    private static void GenerateTables(List<TableBuilder> tableBuilders, Document doc)
    {
        for (var tableBuildersIndex = 0; tableBuildersIndex < tableBuilders.Count; tableBuildersIndex++)
        {
            //Add pages indicated with options
            TableBuilder tableBuilder = tableBuilders[tableBuildersIndex];
            // Each earlier table has already added a page, so the target shifts by the list index;
            // e.g. tables before page 3 and after page 3 go to indexes 3 and 5 (3 + 1 + 1).
            var pageIndex = tableBuilder.GetInsertPage() != null
                ? tableBuilder.GetInsertPage()!.Value + tableBuildersIndex + (tableBuilder.GetInsertAfter() ? 1 : 0)
                : doc.Pages.Count + 1;

            // A builder with no rows still inserts an empty table on a new page.
            Page pageMain = doc.Pages.Insert(pageIndex);

            Table table = new Table();

            var rows = tableBuilder.GetRows();
            //Generates rows
            foreach (var tableRowBuilder in rows)
            {
                //Adds a row
                Row row = table.Rows.Add();

                var cells = tableRowBuilder.GetCells();
                //Generates cells
                foreach (var tableCellBuilder in cells)
                {
                    //Adds a cell
                    Cell cell = row.Cells.Add();

                    //Adds paragraphs to the cell
                    var paragraph = tableCellBuilder.GetParagraphs();
                    foreach (var tableCellBuilderParagraph in paragraph)
                    {
                        cell.Paragraphs.Add(tableCellBuilderParagraph);
                    }
                }
            }
            //Adds table to the page
            pageMain.Paragraphs.Add(table);
        }
    }

    /// <summary>
    /// Returns builders in insertion order: targeted ones sorted by page with "before" ahead of
    /// "after" for the same page, and untargeted ones left where they came.
    /// </summary>
    private static List<TableBuilder> ValidateTableBuilders(IEnumerable<TableBuilder> builders, Document doc)
    {
        List<TableBuilder> queue = new List<TableBuilder>();

        foreach (TableBuilder builder in builders)
        {
            // Untargeted builders skip the check and the sort and go to the current end of the
            // list.
            if (builder.GetInsertPage() is not {} page)
            {
                queue.Add(builder);
                continue;
            }

            //Will generate exceptions in the wrong interval from 1 to doc.Pages.Count
            if (page < 1 || page > doc.Pages.Count)
            {
                // Only pages 1 to Pages.Count are accepted; the message's "+ 1" bound is not
                // applied.
                throw new ArgumentException($"Table.PageInsert {page} was outside of the document's range. " +
                                            $"Must be an indice inside range of 1 to document.PageCount + 1 ({doc.Pages.Count}).");
            }

            //Inserts and sorts elements by indexes
            TableBuilder lastElement = builder;

            for (int i = 0; i < queue.Count; i++)
            {
                var currentElement = queue[i];

                if (currentElement.GetInsertPage() is {} currentPage)
                {
                    //Position for index i
                    if (currentPage < page)
                    {
                        continue;
                    }

                    // For equal pages, a new "after" goes behind all existing entries, and a new
                    // "before" goes behind the other "before" entries only.
                    if (currentPage == page && (builder.GetInsertAfter() || !currentElement.GetInsertAfter()))
                    {
                        continue;
                    }
                }

                //Reverse direction
                for (var j = i; j < queue.Count; j++)
                {
                    var temp = lastElement;
                    lastElement = queue[j];
                    queue[j] = temp;
                }

                break;
            }

            // Either the new builder or the displaced tail element, so the list grows by exactly
            // one.
            queue.Add(lastElement);
        }

        return queue;
    }

    /// <inheritdoc />
    public void Dispose()
    {
    }
}
