/*
 * Adds tables described by TableOptions to a PDF and saves the result to a file.
 * GetTableInsertPosition validates the builders and puts them in order. FillDocument then inserts
 * one new page per builder and places that builder's rows, cells and paragraphs in a table on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Facades;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Implements generation PDF by table .
	/// </summary>
	public sealed class TableGenerator : IPlugin, IDisposable
	{
		/// <summary>Run generator.</summary>
		/// <param name="options">options.</param>
		/// <exception cref="InvalidOperationException">Invalid operation.</exception>
		public ResultContainer Process(IPluginOptions options)
		{
			if (options == null)
			{
				throw new ArgumentException(ResourceStrings.GetString(937188231), ResourceStrings.GetString(936961702));
			}
			else if (options is TableOptions)
			{
				return AddTable(options as TableOptions);
			}
			else
			{
				throw new InvalidOperationException(ResourceStrings.GetString(936961715));
			}
		}

		private ResultContainer AddTable(TableOptions tableOptions)
		{
			Pdf.Document document;
			// Accepts either a file input or no inputs at all. A new empty document has 0 pages,
			// so any builder with an insert page then fails the range check.
			if (tableOptions.HasFileInput())
				document = new Pdf.Document(tableOptions.GetInputFilePath());
			else if (tableOptions.Inputs.Count == 0)
				document = new Pdf.Document();
			else
				throw new ArgumentException(ResourceStrings.GetString(936967453));
			document.SetProcessingLevel(ProcessingLevel.TableGenerator);

			FillDocument(GetTableInsertPosition(tableOptions.GetBuilders(), document), document);
			
			string newFile;
			if (tableOptions.Outputs.Count == 1)
			{
				var destination = tableOptions.Outputs[0] as FileDataSource;
				if (destination == null)
					throw new ArgumentException(ResourceStrings.GetString(936967813));
				newFile = destination.Path;
				document.Save(newFile);
			}
			else if (tableOptions.Outputs.Count == 0 && tableOptions.HasFileInput())
			{
				newFile = tableOptions.GetInputFilePath();
				document.Save(newFile);
			}
			else
				throw new ArgumentException(ResourceStrings.GetString(936967813));

			return new ResultContainer { ResultCollection = { new FileResult(newFile) } };
		}

		private static void FillDocument(List<TableBuilder> tableBuilders, Pdf.Document document)
		{
			for (var i = 0; i < tableBuilders.Count; i++)
			{
				var tableBuilder = tableBuilders[i];

				// Here i counts the earlier paged builders, each of which has already added a
				// page. Example: A, before page 2 (i = 0), is inserted at 2 and pushes the old
				// page 2 to 3. B, after page 2 (i = 1), is inserted at 2 + 1 + 1 = 4, directly
				// after that page. Builders without a page are appended at the end.
				var tablePage = document.Pages.Insert(tableBuilder.GetInsertPage().HasValue
					? tableBuilder.GetInsertPage().Value + i + (tableBuilder.GetInsertAfter() ? 1 : 0)
					: document.Pages.Count + 1);

				var table = new Table();

				foreach (var tableRowBuilder in tableBuilder.GetRows())
				{
					var row = table.Rows.Add();
					foreach (var cellsBuilder in tableRowBuilder.GetCells())
					{
						var cell = row.Cells.Add();
						foreach (var paragraph in cellsBuilder.GetParagraphs())
							cell.Paragraphs.Add(paragraph);
					}
				}

				tablePage.Paragraphs.Add(table);
			}
		}

		private static List<TableBuilder> GetTableInsertPosition(IEnumerable<TableBuilder> builders, Pdf.Document document)
		{
			var tableBuilders = new List<TableBuilder>();

			foreach (var tableBuilder in builders)
			{
				if (tableBuilder.GetInsertPage().HasValue)
				{
					var page = tableBuilder.GetInsertPage().Value;
					if (page < 1 || page > document.Pages.Count)
						throw new ArgumentException(string.Format(ResourceStrings.GetString(937335284), page, document.Pages.Count));

					TableBuilder swap, tmp = tableBuilder;
					for (var i = 0; i < tableBuilders.Count; i++)
					{
						swap = tableBuilders[i];
						// Skips the entries that must come first: a lower page, or the same page
						// when the new builder is "after" or the entry is "before". Entries
						// without a page are never skipped, so paged builders land ahead of them.
						if (swap.GetInsertPage().HasValue && swap.GetInsertPage().Value < page ||
							swap.GetInsertPage().HasValue && swap.GetInsertPage().Value == page &&
							(tableBuilder.GetInsertAfter() || !swap.GetInsertAfter()))
							continue;
						// Shifts the entries from i onward one slot right, carrying each displaced
						// item in tmp. The last item is appended below; if no slot was found, tmp
						// is still the new builder.
						for (var ii = i; ii < tableBuilders.Count; ii++)
						{
							swap = tmp;
							tmp = tableBuilders[ii];
							tableBuilders[ii] = swap;
						}

						break;
					}

					tableBuilders.Add(tmp);
				}
				else
					tableBuilders.Add(tableBuilder);
			}
			return tableBuilders;
		}

		public void Dispose()
		{
		}
	}
}
