/*
 * Builds tables into a new document or an opened input file and saves it. Process accepts only
 * TableOptions. CreateTable loads or creates the document and sorts the table builders by target
 * page. AddTables then inserts a new page for each table and fills it from the row, cell and
 * paragraph builders. The result is a single FileResult naming the saved path.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
	public sealed class TableGenerator : IPlugin, IDisposable
	{
		public TableGenerator()
		{
		}

		public void Dispose()
		{
		}

		public ResultContainer Process(IPluginOptions options)
		{
			ResultContainer resultContainer;
			if (options == null)
			{
				throw new ArgumentException("Options must be defined.", "options");
			}
			if (options as TableOptions != null)
			{
				resultContainer = this.CreateTable(options as TableOptions);
			}
			else
			{
				throw new InvalidOperationException("TableGenerator can process only the TableOptions.");
			}
			return resultContainer;
		}

		private static void AddTables(List<TableBuilder> tableBuilders, Document document)
		{
			for (int i = 0; i < tableBuilders.Count; i++)
			{
				TableBuilder tableBuilder = tableBuilders[i];
				int? insertPage = tableBuilder.GetInsertPage();
				int pageNumber;
				if (!insertPage.HasValue)
				{
					// A table with no target page goes on a new last page; Pages.Count grows with
					// each insertion, so several such tables follow one another.
					pageNumber = document.Pages.Count + 1;
				}
				else
				{
					// Index i counts earlier tables in the sorted list. Example: with target page
					// 2 and the flag true, the first table goes to page 3 (2+0+1) and the second
					// to page 4 (2+1+1).
					pageNumber = insertPage.Value + i + (tableBuilder.IsInsertBefore() ? 1 : 0);
				}
				// The new page comes from Insert, so the table never lands on a page that already
				// existed.
				Page page = document.Pages.Insert(pageNumber);
				Table table = new Table();
				foreach (TableRowBuilder rowBuilder in tableBuilder.GetRows())
				{
					Row row = table.Rows.Add();
					foreach (TableCellBuilder cellBuilder in rowBuilder.GetCells())
					{
						Cell cell = row.Cells.Add();
						foreach (BaseParagraph paragraph in cellBuilder.GetParagraphs())
						{
							cell.Paragraphs.Add(paragraph);
						}
					}
				}
				page.Paragraphs.Add(table);
			}
		}

		/// <summary>
		/// Orders tables for insertion. Tables with a target page come first, by ascending page. On
		/// the same page, tables with the flag false go ahead of those with the flag true, and ties
		/// keep the order they were added. Tables with no target page follow, in the order they
		/// were added. An explicit page outside 1 to Pages.Count throws ArgumentException.
		/// </summary>
		private static List<TableBuilder> SortTableBuilders(IEnumerable<TableBuilder> tableBuilders, Document document)
		{
			List<TableBuilder> sortedBuilders = new List<TableBuilder>();
			foreach (TableBuilder tableBuilder in tableBuilders)
			{
				int? nullable = tableBuilder.GetInsertPage();
				if (!nullable.HasValue)
				{
					// Appending here puts the untargeted table last for now; a targeted table
					// added later is placed before it, because the scan below stops at the first
					// item that has no page.
					sortedBuilders.Add(tableBuilder);
					continue;
				}
				int j = nullable.Value;
				if (j < 1 || j > document.Pages.Count)
				{
					throw new ArgumentException(string.Format("Inserted page number must be within range from 1 to {0}. It should not exceed the number of pages in the target document. Error occurred on page with number {1}.", document.Pages.Count, j));
				}
				TableBuilder current = tableBuilder;
				for (int num = 0; num < sortedBuilders.Count; num++)
				{
					TableBuilder item = sortedBuilders[num];
					nullable = item.GetInsertPage();
					if (nullable.HasValue)
					{
						if (nullable.Value < j)
						{
							continue;
						}
						// Equal pages are passed over unless the new table's flag is false and the
						// item's flag is true, so only then does the new table move ahead of it.
						if (nullable.Value == j && (tableBuilder.IsInsertBefore() || !item.IsInsertBefore()))
						{
							continue;
						}
					}
					// This shifts every element from num onward one place right and puts the new
					// builder at num. Example: [A,B,C] with num 1 becomes [A,new,B], and C is held
					// in current for the append below.
					for (int l = num; l < sortedBuilders.Count; l++)
					{
						TableBuilder previous = current;
						current = sortedBuilders[l];
						sortedBuilders[l] = previous;
					}
					break;
				}
				sortedBuilders.Add(current);
			}
			return sortedBuilders;
		}

		private ResultContainer CreateTable(TableOptions options)
		{
			Document documents;
			ResultContainer resultContainer = new ResultContainer();
			// A file input is opened; any other kind of input is rejected; with no input an empty
			// document is created.
			if (options.HasFileInput())
			{
				documents = new Document(options.GetInputFilePath());
			}
			else if (options.Inputs.Count != 0)
			{
				throw new ArgumentException("This Options object should be specifed only with the input image.");
			}
			else
			{
				documents = new Document();
			}
			documents.ApplyDocumentFlags(DocumentFlags.Xml);
			TableGenerator.AddTables(TableGenerator.SortTableBuilders(options.GetTableBuilders(), documents), documents);
			string str;
			// Exactly one output must be a file path. With no outputs and a file input, the input
			// file is overwritten; every other combination throws.
			if (options.Outputs.Count == 1)
			{
				FileDataSource fileDataSource = options.Outputs[0] as FileDataSource;
				if (fileDataSource == null)
				{
					throw new ArgumentException("Unsupported output data source.");
				}
				str = fileDataSource.Path;
				documents.Save(str);
			}
			else if (options.Outputs.Count != 0 || !options.HasFileInput())
			{
				throw new ArgumentException("Unsupported output data source.");
			}
			else
			{
				str = options.GetInputFilePath();
				documents.Save(str);
			}
			resultContainer.ResultCollection.Add(new FileResult(str));
			return resultContainer;
		}
	}
}
