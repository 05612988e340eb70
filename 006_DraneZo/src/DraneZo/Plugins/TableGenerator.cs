/*
 * Builds tables from the builders collected in TableOptions, puts each on a newly inserted page of
 * a PDF, and saves the result to one file. SortBuilders orders the builders so page-targeted
 * tables come first in page order, and AddTable turns each builder's rows, cells and paragraphs
 * into a Table on its own page. The document is opened from a file input or created empty, then
 * saved to one file output or back over the input file.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Class for creating PDF document from <see cref="DraneZo.Table"/>.
  /// </summary>
  public sealed class TableGenerator : IPlugin, IDisposable
  {
    /// <summary>
    /// Processes PDF with <paramref name="options">TableOptions</paramref>.
    /// </summary>
    /// <param name="options">Options to process PDF.<br/>Options type is <see cref="TableOptions"/></param>
    /// <exception cref="System.ArgumentException">
    ///   options is null
    /// </exception>
    /// <exception cref="System.InvalidOperationException">
    ///   options is not type of <see cref="TableOptions"/>
    /// </exception>
    public ResultContainer Process(IPluginOptions options)
    {
      if (options == null)
        throw new ArgumentException(
        "options", "options");
      if (!(options is TableOptions))
        throw new InvalidOperationException(
        "options is not type of TableOptions");
      return GenerateTable((options as TableOptions));
    }

    private ResultContainer GenerateTable(TableOptions options)
    {
      Document destinationDoc;

      // Only a file input or no input at all is accepted; any other set of inputs throws.
      if (options.HasFileInput())
        destinationDoc = new Document(options.GetInputFilePath());
      else if (options.Inputs.Count == 0)
        destinationDoc = new Document();
      else
        throw new ArgumentException(
        "Table generation operation doesn't have input documents");

      destinationDoc.gxnh(DocumentFormatKind.TableGenerator);

      AddTable(SortBuilders(options.GetTables(), destinationDoc), destinationDoc);

      string filePath;
      // One file output is written to, and with no outputs the input file is overwritten; anything
      // else throws, after the tables have already been added in memory.
      if (options.Outputs.Count == 1 && options.Outputs[0] as FileDataSource != null)
      {
        filePath = (options.Outputs[0] as FileDataSource).Path;
        destinationDoc.Save(filePath);
      }
      else if (options.Outputs.Count == 0 && options.HasFileInput())
      {
        filePath = options.GetInputFilePath();
        destinationDoc.Save(filePath);
      }
      else
      {
        throw new ArgumentException("Table generation operation supports only one file as a Input or Output");
      }

      ResultContainer container =
      new ResultContainer();

      container.ResultCollection.Add(new FileResult(filePath));

      return container;
    }

    private static void AddTable(List<TableBuilder> builders, Document doc)
    {
      for (int index = 0; index < builders.Count; index++)
      {
        TableBuilder tableBuilder = builders[index];

        // Tables without a page number go after the current last page. Otherwise the target is
        // shifted by index, because each earlier builder already inserted one page at or before
        // it: with 3 pages, a table before page 2 at index 0 lands on page 2, then a table after
        // page 2 at index 1 lands on 2 + 1 + 1 = 4, right after the shifted original page.
        int newPageNumber = !tableBuilder.GetPageNumber().
        HasValue ? doc.Pages.Count + 1 :
        tableBuilder.GetPageNumber().Value + index +
        (tableBuilder.IsInsertAfter() ? 1 : 0);

        Page currentPage = doc.Pages.Insert(newPageNumber);

        var table = new Table();

        foreach (var rowBuilder in tableBuilder.GetRows())
        {
          var row = table.Rows.Add();

          foreach (var cellBuilder in rowBuilder.GetCells())
          {
            var cell = row.Cells.Add();

            foreach (var paragraphBuilder in cellBuilder.GetParagraphs())
            {
              cell.Paragraphs.Add(paragraphBuilder);
            }
          }
        }

        currentPage.Paragraphs.Add(table);
      }
    }

    private static List<TableBuilder> SortBuilders(IEnumerable<TableBuilder> builders, Document destDoc)
    {
      List<TableBuilder> result = new List<TableBuilder>();

      foreach (var tableBuilder in builders)
      {
        if (tableBuilder.GetPageNumber().HasValue)
        {
          int offset = tableBuilder.GetPageNumber().Value;

          // Page numbers refer to the document before any insertion; a new empty document has no
          // pages, so any page number there throws.
          if (offset < 1 || offset > destDoc.Pages.Count)
            throw new ArgumentException(string.Format(
            "Invalid page number '{0}', document has only {1} pages.",
            offset, destDoc.Pages.Count));

          TableBuilder previous = tableBuilder;
          for (int j = 0; j < result.Count; j++)
          {
            TableBuilder b = result[j];
            // The new builder goes before the first entry with no page number, a higher page, or
            // the same page where the new table goes before and the entry goes after; the inner
            // loop shifts later entries one slot right and the displaced last one is appended.
            if (!b.GetPageNumber().HasValue || b.GetPageNumber().Value >= offset &&
                    (offset != b.GetPageNumber().Value ||
                    !tableBuilder.IsInsertAfter() && b.IsInsertAfter()))
            {
              for (int k = j; k < result.Count; k++)
              {
                TableBuilder tmp = previous;
                previous = result[k];
                result[k] = tmp;
              }
              break;
            }
          }
          result.Add(previous);
          continue;
        }
        result.Add(tableBuilder);
      }

      return result;
    }

    /// <summary>
    /// Releases all resources used by the current instance.
    /// </summary>
    public void Dispose()
    {
      // Nothing to dispose
    }
  }
}
