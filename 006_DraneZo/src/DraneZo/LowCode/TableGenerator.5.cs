/*
 * Inserts tables described by TableOptions into a PDF and saves it to a file. Process accepts only
 * TableOptions, and AddTable opens the first file input or, when there are no inputs, starts an
 * empty document. PrepareData checks target pages and orders the builders so that targeted tables
 * come first, sorted by page, and untargeted ones follow in call order. AddTables then inserts one
 * new page per table in that order, and the returned container holds a single FileResult for the
 * saved path.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Provides methods allowing to add a table to the resulting PDF document
/// </summary>
public sealed class TableGenerator : IPlugin, IDisposable
{
    /// <summary>
    /// Adds a table to the PDF document
    /// </summary>
    /// <param name="options">Table options</param>
    /// <returns><see cref="ResultContainer"/> instance</returns>
    /// <exception cref="ArgumentException"><see cref="TableOptions.Inputs"/> are empty. Consider adding an input or use <see cref="TableOptions.Create"/> method</exception>
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null) throw new ArgumentException(ExceptionMessages.ConsiderAddingInput, nameof(options));
        if (options is TableOptions tableOptions)
            return AddTable(options as TableOptions);

        throw new InvalidOperationException(ExceptionMessages.InvalidOptions);
    }

    private ResultContainer AddTable(TableOptions options)
    {
        // Initialize input
        Document document;
        // Non-file inputs are rejected; only a file path or no input at all is supported.
        if (options.HasFileInput())
            document = new Document(options.GetFirstInputPath());
        else if (options.Inputs.Count == 0)
            document = new Document();
        else
            throw new ArgumentException(ExceptionMessages.NoSaveTarget);

        document.GetValidationService(CacheEntry.AccessibilityValidation);

        AddTables(PrepareData(options.GetTableBuilders(), document), document);

        string result;
        // Exactly one output is allowed and it must be a file; with no outputs the document
        // overwrites its own input file, and every other combination throws.
        if (options.Outputs.Count == 1)
        {
            FileDataSource source = options.Outputs[0] as FileDataSource;
            if (source == null)
                throw new ArgumentException(ExceptionMessages.NoSaveTarget);

            result = source.Path;
            document.Save(result);
        }
        else if (options.Outputs.Count == 0 && options.HasFileInput())
        {
            result = options.GetFirstInputPath();
            document.Save(result);
        }
        else
        {
            throw new ArgumentException(ExceptionMessages.NoSaveTarget);
        }

        return new ResultContainer
        {
            ResultCollection =
            {
                new FileResult(result)
            }
        };
    }

    private static void AddTables(List<TableBuilder> tables, Document document)
    {
        for (int i = 0; i < tables.Count; i++)
        {
            TableBuilder tableBuilder = tables[i];

            int page;
            // Untargeted tables go after the current last page. Targeted ones add i because the i
            // tables placed earlier all sit at or before this position. For example, "after 2"
            // followed by "before 1" is reordered so "before 1" comes first: it lands at page 1,
            // and the other lands at 2 + 1 + 1 = 4, just past the original page 2.
            if (tableBuilder.GetPageIndex() == null)
                page = document.Pages.Count + 1;
            else
                page = tableBuilder.GetPageIndex().Value + i + (tableBuilder.IsInsertAfter() ? 1 : 0);

            Page pdfPage = document.Pages.Insert(page);

            Table table = new Table();
            foreach (TableRowBuilder rowItem in tableBuilder.GetRows())
            {
                Row pdfRow = table.Rows.Add();
                foreach (TableCellBuilder cellItem in rowItem.GetCells())
                {
                    Cell pdfCell = pdfRow.Cells.Add();

                    foreach (BaseParagraph paragraph in cellItem.GetParagraphs())
                    {
                        pdfCell.Paragraphs.Add(paragraph);
                    }
                }
            }

            pdfPage.Paragraphs.Add(table);
        }
    }

    private static List<TableBuilder> PrepareData(IEnumerable<TableBuilder> data, Document document)
    {
        List<TableBuilder> items = new List<TableBuilder>();
        foreach (TableBuilder item in data)
        {
            if (item.GetPageIndex() != null)
            {
                int pageNumber = item.GetPageIndex().Value;

                // Page numbers are checked against the document before any table is added, so an
                // empty new document rejects every page number.
                if (pageNumber < 1 || pageNumber > document.Pages.Count)
                    throw new ArgumentException(string.Format(ExceptionMessages.ErrorInsertPage, pageNumber, document.Pages.Count));

                TableBuilder temp = item;
                // Finds the first entry that must follow this one: an untargeted entry, a later
                // page, or, on the same page, an "after" entry when this one is "before". From
                // that point entries shift right by one, and the displaced last entry is re-added
                // below.
                for (int i = 0; i < items.Count; i++)
                {
                    TableBuilder cur = items[i];

                    if (cur.GetPageIndex() != null && cur.GetPageIndex().Value < pageNumber)
                        continue;

                    if (cur.GetPageIndex() != null && cur.GetPageIndex().Value == pageNumber
                                                    && (item.IsInsertAfter() || !cur.IsInsertAfter()))
                        continue;

                    for (int n = i; n < items.Count; n++)
                    {
                        TableBuilder swap = temp;
                        temp = items[n];
                        items[n] = swap;
                    }
                    break;
                }

                items.Add(temp);
            }
            else
            {
                items.Add(item);
            }
        }

        return items;
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        //no-op method
    }
}
