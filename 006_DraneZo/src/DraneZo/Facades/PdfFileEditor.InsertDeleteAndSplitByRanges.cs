using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Forms;

namespace DraneZo.Facades
{
	/// <summary>
	/// This class provides simple and powerful methods used for basic Pdf files
	/// (i.e. Uniting, Inserting, Splitting pages) editing.
	/// </summary>
	public sealed partial class PdfFileEditor : EditorBase
	{
		#region public methods

		#region Insert

		/// <summary>
		/// Inserts pages from one file to specified position of another
		/// and saves it to another file.
		/// </summary>
		/// <param name="inputFile">Original Pdf file.</param>
		/// <param name="insertLocation">Inserr location in input.pdf file.</param>
		/// <param name="portFile">Pdf file, whose pages should be inserted.</param>
		/// <param name="pageNumber">Array of page numbers that will be inserted.</param>
		/// <param name="outputFile">Output file.</param>
		/// <returns>True if the operation succeeded.</returns>
		public bool Insert(string inputFile, int insertLocation, string portFile, int[] pageNumber, string outputFile)
		{
			using Document input = OpenDocument(inputFile);
			using Document port = OpenDocument(portFile);
			InsertPages(input, insertLocation, port, pageNumber);
			SaveDocument(input, outputFile);
			return true;
		}
		/// <summary>
		/// Inserts pages from one stream to specified position of another
		/// and saves it to another stream.
		/// </summary>
		/// <param name="inputStream">Original Pdf stream.</param>
		/// <param name="insertLocation">Inserr location in input.pdf stream.</param>
		/// <param name="portStream">Pdf stream, whose pages should be inserted.</param>
		/// <param name="pageNumber">Array of page numbers that will be inserted.</param>
		/// <param name="outputStream">Output stream.</param>
		/// <returns>True if the operation succeeded.</returns>
		public bool Insert(Stream inputStream, int insertLocation, Stream portStream, int[] pageNumber, Stream outputStream)
		{
			// CloseStream runs for all three streams even when opening, inserting or saving
			// throws, so callers cannot reuse them afterwards.
			try
			{
				Document input = OpenDocument(inputStream);
				Document port = OpenDocument(portStream);
				InsertPages(input, insertLocation, port, pageNumber);
				SaveDocument(input, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(portStream);
				CloseStream(outputStream);
			}
			return true;
		}

		/// <summary>
		/// Insert into the middle of the input document. Also fixes duplication of fields.
		/// </summary>
		/// <param name="input">The document where pages should be inserted.</param>
		/// <param name="insertLocation">Insert location in the input document.</param>
		/// <param name="port">The document wih pages to be inserted.</param>
		/// <param name="pageNumber">Array of page numbers that will be inserted.</param>
		private void InsertPages(Document input, int insertLocation, Document port, int[] pageNumber)
		{
			// Pages are 1-based, so inserting at insertLocation + 1 puts the new pages after page
			// insertLocation, and 0 puts them first. Every requested number passes
			// ValidatePageNumber before any field is renamed or any page is inserted. A number
			// listed twice adds the same page twice.
			List<Page> pages = new List<Page>();

			DocumentWrapper uniter = new DocumentWrapper(input);

			foreach (int num in pageNumber)
			{
				ValidatePageNumber(port, num);
				pages.Add(port.Pages[num]);
			}

			DefaultDictionary<string, string> edited = new DefaultDictionary<string, string>();

			foreach (Field f in port.Form)
			{
				// A field is renamed only when KeepFieldsUnique is set and input already has a
				// field with the same partial name. Otherwise port field names are kept even when
				// they clash.
				if (f != null && input.Form.FindField(f.PartialName) != null && this.KeepFieldsUnique)
				{
					int i;
					string tail;
					string tmp = SplitNameSuffix(f.PartialName, out tail);
					i = 0;
					string suffix = this.UniqueSuffix;
					string newFieldName = f.PartialName;
					//to make sure the field name does not exist programmatically increment the counter any way until it has a unique name
					do
					{
						i++;
						suffix = this.UniqueSuffix.Replace(StringTable.GetString(937334420), i.ToString());

						newFieldName = AppendSuffix(f.PartialName, suffix);
					}
					while (input.Form.FindField(newFieldName) != null);

					// The map value appends the suffix to the prefix returned by SplitNameSuffix,
					// not to the full partial name that the field itself is renamed to below.
					// FixInsertedLinks receives this map.
					edited[f.PartialName] = AppendSuffix(tmp, suffix);

					f.PartialName = newFieldName;
				}
			}

			// inserting pages
			input.Pages.Insert(insertLocation + 1, pages);

			// This runs only after the pages are in input and the rename map is complete, so link
			// fixing sees the final field names.
			uniter.FixInsertedLinks(port, edited);
			uniter.AddPageReferences();
		}

		#endregion

		#region Delete

		/// <summary>
		/// Deletes selected pages from document and saves file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="pageNumber">Pages to delete.</param>
		/// <param name="outputFile">Output document.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool Delete(string inputFile, int[] pageNumber, string outputFile)
		{
			Document input = OpenDocument(inputFile);
			// DeletePages edits input in place and returns that same object.
			Document output = DeletePages(input, pageNumber);

			if (output != null)
			{
				SaveDocument(output, outputFile);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Deletes selected pages from document and saves stream.
		/// </summary>
		/// <param name="inputStream">Original document.</param>
		/// <param name="pageNumber">Pages to delete.</param>
		/// <param name="outputStream">Output document.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool Delete(Stream inputStream, int[] pageNumber, Stream outputStream)
		{
			// Both streams are passed to CloseStream even when deleting or saving throws.
			try
			{
				Document input = OpenDocument(inputStream);
				Document output = DeletePages(input, pageNumber);
				if (output != null)
					SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}
		#endregion

		#region Extract

		/// <summary>
		/// Extracts pages from a range from the given document and saves file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="startPage">The first page to extract.</param>
		/// <param name="endPage">The last page to extract.</param>
		/// <param name="outputFile">Output document.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool Extract(string inputFile, int startPage, int endPage, string outputFile)
		{
			// The range passes through BuildPageRange, which may shorten it to four pages.
			return Extract(inputFile, BuildPageRange(startPage, endPage), outputFile);
		}

		/// <summary>
		/// Copies the selected pages of the input document to the output document.
		/// </summary>
		/// <param name="input">Source document.</param>
		/// <param name="output">Target document.</param>
		/// <param name="pageNumber">Page list to copy.</param>
		private void CopyPages(Document input, Document output, int[] pageNumber)
		{
			List<Page> pages = new List<Page>();
			foreach (int num in pageNumber)
			{
				ValidatePageNumber(input, num);
				pages.Add(input.Pages[num]);
			}
			// The pages go into output before MergePages runs, and MergePages receives the same
			// page number list.
			output.Pages.Add(pages);
			MergePages(input, output, pageNumber, LoadDocument(output.InternalDocument.GetContext()));
			// The logical structure is copied last, and only when CopyLogicalStructure is set.
			if (CopyLogicalStructure)
			{
				LogicalStructureCopier.Copy(input, output, pageNumber);
			}
		}

		/// <summary>
		/// Gets the child dictionary stored under the key, creating it when requested.
		/// </summary>
		/// <param name="parent">Parent dictionary.</param>
		/// <param name="key">Key of the child.</param>
		/// <param name="create">Whether a missing child should be created.</param>
		/// <returns>The child dictionary or null.</returns>
		private INamedObjectCollection GetOrCreateChildDictionary(INamedObjectCollection parent, string key, bool create)
		{
			// A null parent yields null even when create is true.
			if (parent == null)
			{
				return null;
			}
			INamedObjectCollection child = null;
			if (parent.ContainsKey(key))
			{
				child = parent[key].ToDictionary();
			}
			// A child is created only on request. Otherwise null reports that the key holds no
			// dictionary.
			if (child == null && create)
			{
				child = PdfObjectFactory.CreateDictionary((INodeBase)parent, default(bool?));
				parent.Add(key, (IDocumentObject)child);
			}
			return child;
		}

		/// <summary>
		/// Gets the child array stored under the key, creating it when requested.
		/// </summary>
		/// <param name="parent">Parent dictionary.</param>
		/// <param name="key">Key of the child.</param>
		/// <param name="create">Whether a missing child should be created.</param>
		/// <returns>The child array or null.</returns>
		private IItemList3 GetOrCreateChildArray(INamedObjectCollection parent, string key, bool create)
		{
			if (parent == null)
			{
				return null;
			}
			IItemList3 child = null;
			if (parent.ContainsKey(key))
			{
				child = parent[key].GetLayout();
			}
			// A child is created only on request. Otherwise null reports that the key holds no
			// array.
			if (child == null && create)
			{
				child = PdfObjectFactory.CreateArray((INodeBase)parent);
				parent.Add(key, (IDocumentObject)child);
			}
			return child;
		}

		/// <summary>
		/// Extracts selected pages from the given document and saves file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="pageNumber">Page list to extract. First mage has number 1.</param>
		/// <param name="outputFile">Output document.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool Extract(string inputFile, int[] pageNumber, string outputFile)
		{
			// Both documents are disposed once the output is saved, including when CopyPages
			// throws.
			using (Document input = OpenDocument(inputFile), output = new Document())
			{
				output.OptimizeSize = heuk;
				CopyPages(input, output, pageNumber);
				SaveDocument(output, outputFile);
			}
			return true;
		}
		/// <summary>
		/// Extracts pages from a range from the given document and saves output stream.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="startPage">The first page to extract.</param>
		/// <param name="endPage">The last page to extract.</param>
		/// <param name="outputStream">Output document output stream.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool Extract(Stream inputStream, int startPage, int endPage, Stream outputStream)
		{
			return Extract(inputStream, BuildPageRange(startPage, endPage), outputStream);
		}
		/// <summary>
		/// Extracts selected pages from the given document and saves output stream.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="pageNumber">Page list to extract. First mage has number 1.</param>
		/// <param name="outputStream">Output document.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool Extract(Stream inputStream, int[] pageNumber, Stream outputStream)
		{
			try
			{
				// Here the documents are not disposed; only the streams are passed to CloseStream.
				Document input = OpenDocument(inputStream);
				Document output = new Document();

				output.OptimizeSize = heuk;
				CopyPages(input, output, pageNumber);
				SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}
		#endregion

		#region Split
		/// <summary>
		/// Splits document to pages 1—n (includes nth page) and saves it to the file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="location">Location to split.</param>
		/// <param name="outputFile">Output document.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool SplitFromFirst(string inputFile, int location, string outputFile)
		{
			using Document input = OpenDocument(inputFile);
			using Document output = new Document();
			// For PDF/A input, the still-empty output is converted to the input's format before
			// pages are copied. The memory stream exists only for that call and is disposed right
			// after it.
			using (MemoryStream memoryStream = new MemoryStream())
			  if (input.IsPdfaCompliant)
			    output.Convert(memoryStream, input.PdfFormat, ConvertErrorAction.None);
			output.OptimizeSize = heuk;
			CopyLeadingPages(input, output, location);

			SaveDocument(output, outputFile);
			return true;
		}
		/// <summary>
		/// Splits document to pages 1—n (includes nth page) and saves it to the output stream.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="location">Location to split.</param>
		/// <param name="outputStream">Output document stream.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool SplitFromFirst(Stream inputStream, int location, Stream outputStream)
		{
			try
			{
				Document input = OpenDocument(inputStream);
				Document output = new Document();

				output.OptimizeSize = heuk;
				CopyLeadingPages(input, output, location);

				SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}

		/// <summary>
		/// Subfunctionality for SplitFirst
		/// </summary>
		/// <param name="input">Document to split from</param>
		/// <param name="output">Document, where pages should be inserted.</param>
		/// <param name="location">Location to split.</param>
		private void CopyLeadingPages(Document input, Document output, int location)
		{
			List<Page> pages = new List<Page>();

			ValidatePageNumber(input, location);

			// Because location was validated, pages 1..location all exist. For example, location 3
			// copies pages 1, 2 and 3.
			for (int i = 1; i <= location; i++)
			{
				if (i > input.Pages.Count) break;
				pages.Add(input.Pages[i]);
			}

			output.Pages.Add(pages);
		}

		/// <summary>
		/// Splits document to pages from location to the end of the document and saves it to the file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="location">Location to split.</param>
		/// <param name="outputFile">Output document.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool SplitToEnd(string inputFile, int location, string outputFile)
		{
			using Document input = OpenDocument(inputFile);
			using Document output = new Document();
			output.OptimizeSize = heuk;

			CopyTrailingPages(input, output, location);

			SaveDocument(output, outputFile);
			return true;
		}
		/// <summary>
		/// Splits document to pages from location to the end of the document and saves it to the output stream.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="location">Location to split.</param>
		/// <param name="outputStream">Output document stream.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool SplitToEnd(Stream inputStream, int location, Stream outputStream)
		{
			try
			{
				Document input = OpenDocument(inputStream);
				Document output = new Document();
				output.OptimizeSize = heuk;

				CopyTrailingPages(input, output, location);

				SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}

		/// <summary>
		/// Subfunctionality for SplitToEnd
		/// </summary>
		/// <param name="input">Document to split from</param>
		/// <param name="output">Document, where pages should be inserted.</param>
		/// <param name="location">Location to split.</param>
		private void CopyTrailingPages(Document input, Document output, int location)
		{
			List<Page> pages = new List<Page>();

			ValidatePageNumber(input, location);

			// The range is location..Count inclusive, so location 3 on 10 pages copies pages 3..10
			// (8 pages). SplitFromFirst with the same location also includes page 3.
			for (int i = location; i <= input.Pages.Count; i++)
			{
				if (i > input.Pages.Count) break;
				pages.Add(input.Pages[i]);
			}
			output.Pages.Add(pages);
		}
		#endregion

		#region Booklet

		/// <summary>
		/// Makes booklet from document and saves it to the new file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="outputFile">Output document.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeBooklet(string inputFile, string outputFile)
		{
			using Document output = new Document();
			output.OptimizeSize = heuk;

			using Document input = OpenDocument(inputFile);

			// The sheet size comes from page 1 alone, passed as height then width, so the input
			// needs at least one page.
			Page page = input.Pages[1];

			// Element 0 is passed as the left pages and element 1 as the right pages, matching the
			// leftPages/rightPages overloads.
			int[][] pages = GetBookletOrder(input.Pages.Count);
			ImposePages(input, output, pages[0], pages[1], page.Rect.Height, page.Rect.Width);

			SaveDocument(output, outputFile);
			return true;
		}
		/// <summary>
		/// Makes booklet from document and saves it to the new stream.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="outputStream">Output document stream.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeBooklet(Stream inputStream, Stream outputStream)
		{
			try
			{
				Document output = new Document();
				output.OptimizeSize = heuk;

				Document input = OpenDocument(inputStream);

				Page page = input.Pages[1];

				int[][] pages = GetBookletOrder(input.Pages.Count);
				ImposePages(input, output, pages[0], pages[1], page.Rect.Height, page.Rect.Width);

				SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}

		/// <summary>
		/// Makes booklet from document and saves it to the new file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="outputFile">Output document.</param>
		/// <param name="pageSize">Page size to apply.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeBooklet(string inputFile, string outputFile, PageSize pageSize)
		{
			using Document output = new Document();
			using Document input = OpenDocument(inputFile);

			int[][] pages = GetBookletOrder(input.Pages.Count);
			// Here pageSize is passed as width then height, whereas the overloads that size from
			// page 1 pass height first.
			ImposePages(input, output, pages[0], pages[1], pageSize.Width, pageSize.Height);

			SaveDocument(output, outputFile);
			return true;
		}
		/// <summary>
		/// Makes booklet from document and saves it to the new stream.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="outputStream">Output document stream.</param>
		/// <param name="pageSize">Page size to apply.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeBooklet(Stream inputStream, Stream outputStream, PageSize pageSize)
		{
			try
			{
				Document output = new Document();
				Document input = OpenDocument(inputStream);

				int[][] pages = GetBookletOrder(input.Pages.Count);
				ImposePages(input, output, pages[0], pages[1], pageSize.Width, pageSize.Height);

				SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}

		/// <summary>
		/// Makes booklet from document and saves it to the new file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="outputFile">Output document.</param>
		/// <param name="leftPages">Array of left pages.</param>
		/// <param name="rightPages">Array of right pages.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeBooklet(string inputFile, string outputFile, int[] leftPages, int[] rightPages)
		{
			using Document output = new Document();
			using Document input = OpenDocument(inputFile);
			Page page = input.Pages[1];
			ImposePages(input, output, leftPages, rightPages, page.Rect.Height, page.Rect.Width);

			SaveDocument(output, outputFile);
			return true;
		}
		/// <summary>
		/// Makes booklet from document and saves it to the new stream.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="outputStream">Output document stream.</param>
		/// <param name="leftPages">Array of left pages.</param>
		/// <param name="rightPages">Array of right pages.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeBooklet(Stream inputStream, Stream outputStream, int[] leftPages, int[] rightPages)
		{
			try
			{
				Document output = new Document();
				Document input = OpenDocument(inputStream);
				Page page = input.Pages[1];
				ImposePages(input, output, leftPages, rightPages, page.Rect.Height, page.Rect.Width);

				SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}

		/// <summary>
		/// Makes booklet from document and saves it to the new file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="outputFile">Output document.</param>
		/// <param name="pageSize">Pagesize to apply.</param>
		/// <param name="leftPages">Array of left pages.</param>
		/// <param name="rightPages">Array of right pages.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeBooklet(string inputFile, string outputFile, PageSize pageSize, int[] leftPages, int[] rightPages)
		{
			using Document output = new Document();
			using Document input = OpenDocument(inputFile);
			ImposePages(input, output, leftPages, rightPages, pageSize.Width, pageSize.Height);

			SaveDocument(output, outputFile);
			return true;
		}
		/// <summary>
		/// Makes booklet from document and saves it to the new file.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="outputStream">Output document stream.</param>
		/// <param name="pageSize">Pagesize to apply.</param>
		/// <param name="leftPages">Array of left pages.</param>
		/// <param name="rightPages">Array of right pages.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeBooklet(Stream inputStream, Stream outputStream, PageSize pageSize, int[] leftPages, int[] rightPages)
		{
			try
			{
				Document output = new Document();
				Document input = OpenDocument(inputStream);

				ImposePages(input, output, leftPages, rightPages, pageSize.Width, pageSize.Height);

				SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}
		#endregion

		#region NUp
		/// <summary>
		/// Makes NUp from document and saves it to the new file.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="outputFile">Output document.</param>
		/// <param name="x">Number of pages on width.</param>
		/// <param name="y">Number of pages on height.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeNUp(string inputFile, string outputFile, int x, int y)
		{
			Document output = new Document();
			output.OptimizeSize = heuk;

			Document input = OpenDocument(inputFile);
			// Passing -1 for both sizes means no explicit sheet size is given to ArrangePagesGrid.
			ArrangePagesGrid(input, output, x, y, -1, -1);

			SaveDocument(output, outputFile);
			return true;
		}
		/// <summary>
		/// Makes NUp from document and saves it to the new stream.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="outputStream">Output document stream.</param>
		/// <param name="x">Number of pages on width.</param>
		/// <param name="y">Number of pages on height.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeNUp(Stream inputStream, Stream outputStream, int x, int y)
		{
			try
			{
				Document output = new Document();
				output.OptimizeSize = heuk;

				Document input = OpenDocument(inputStream);
				ArrangePagesGrid(input, output, x, y, -1, -1);

				SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}

		/// <summary>
		/// Makes NUp from document and saves it to the new stream.
		/// </summary>
		/// <param name="inputStream">Original document stream.</param>
		/// <param name="outputStream">Output document stream.</param>
		/// <param name="x">Number of pages on width.</param>
		/// <param name="y">Number of pages on height.</param>
		/// <param name="pageSize">Page size to apply.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeNUp(Stream inputStream, Stream outputStream, int x, int y, PageSize pageSize)
		{
			try
			{
				Document output = new Document();
				Document input = OpenDocument(inputStream);
				ArrangePagesGrid(input, output, x, y, pageSize.Width, pageSize.Height);

				SaveDocument(output, outputStream);
			}
			finally
			{
				CloseStream(inputStream);
				CloseStream(outputStream);
			}
			return true;
		}

		/// <summary>
		/// Makes NUp from 2 documents and saves it to the new file.
		/// </summary>
		/// <param name="firstInputFile">First input document name.</param>
		/// <param name="secondInputFile">Second input document name.</param>
		/// <param name="outputFile">Output document.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeNUp(string firstInputFile, string secondInputFile, string outputFile)
		{
			string[] files = { firstInputFile, secondInputFile };
			// The two-file overload always uses isSidewise = false.
			return MakeNUp(files, outputFile, false);
		}
		/// <summary>
		/// Makes NUp from the first array into the second and saves it to the new output stream.
		/// </summary>
		/// <param name="firstInputStream">First input document stream.</param>
		/// <param name="secondInputStream">Second input document stream.</param>
		/// <param name="outputStream">Output document stream.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeNUp(Stream firstInputStream, Stream secondInputStream, Stream outputStream)
		{
			Stream[] streams = { firstInputStream, secondInputStream };
			return MakeNUp(streams, outputStream, false);
		}

		/// <summary>
		/// Makes NUp from first array into the second and saves it to the new file.
		/// </summary>
		/// <param name="inputFiles">Array of pages.</param>
		/// <param name="outputFile">Output document.</param>
		/// <param name="isSidewise">Change order.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeNUp(string[] inputFiles, string outputFile, bool isSidewise)
		{
			// All inputs are opened before the output document is created.
			List<Document> input = new List<Document>();
			foreach (string file in inputFiles)
			{
				input.Add(OpenDocument(file));
			}

			Document output = new Document();
			output.OptimizeSize = heuk;

			ArrangeDocumentsGrid(input, output, isSidewise);

			SaveDocument(output, outputFile);
			return true;
		}
		/// <summary>
		/// Makes NUp from first array into the second, and saves it to the new stream.
		/// </summary>
		/// <param name="inputStreams">Array of pages.</param>
		/// <param name="outputStream">Output document.</param>
		/// <param name="isSidewise">Change order.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeNUp(Stream[] inputStreams, Stream outputStream, bool isSidewise)
		{
			try
			{
				List<Document> input = new List<Document>();
				for (int i = 0; i < inputStreams.Length; i++)
				{
					input.Add(OpenDocument(inputStreams[i]));
				}

				Document output = new Document();
				ArrangeDocumentsGrid(input, output, isSidewise);

				SaveDocument(output, outputStream);
			}
			finally
			{
				// CloseStreams runs for every input stream even when opening or arranging throws.
				CloseStreams(inputStreams);
				CloseStream(outputStream);
			}
			return true;
		}

		/// <summary>
		/// Makes NUp from document and saves it to the new stream.
		/// </summary>
		/// <param name="inputFile">Original document.</param>
		/// <param name="outputFile">Output document.</param>
		/// <param name="x">Number of pages on width.</param>
		/// <param name="y">Number of pages on height.</param>
		/// <param name="pageSize">Page size to apply.</param>
		/// <returns>Returns true if operation completed successfuly.</returns>
		public bool MakeNUp(string inputFile, string outputFile, int x, int y, PageSize pageSize)
		{
			Document output = new Document();

			Document input = OpenDocument(inputFile);
			ArrangePagesGrid(input, output, x, y, pageSize.Width, pageSize.Height);

			SaveDocument(output, outputFile);
			return true;
		}
		#endregion

		#endregion

		// private helper methods
		private string SplitNameSuffix(string name, out string suffix)
		{
			// The name is cut at the last occurrence of the separator. suffix receives the
			// separator and everything after it. With no separator, the whole name is returned and
			// suffix is empty.
			int index = name.LastIndexOf(StringTable.GetString(936668592));
			suffix = string.Empty;
			if (index != -1)
			{
				suffix = name.Substring(index, name.Length - index);
				name = name.Substring(0, index);
			}

			return name;
		}

		private bool InterleaveDocuments(Document[] inputs, Document filler, Document output)
		{
			int i;
			int numberOfPages = 0;
			foreach (Document PageNum in inputs)
			{
				// numberOfPages is the page count of the longest input.
				if (numberOfPages < PageNum.Pages.Count) numberOfPages = PageNum.Pages.Count;
			}

			// Pages are taken round-robin, one from each input per pass, and an input that has run
			// out contributes filler page 1 instead. For inputs of 3 and 1 pages the order is A1
			// B1 A2 F A3 F.
			for (i = 1; i <= numberOfPages; i++)
			{
				foreach (Document curPDFFile in inputs)
				{
					if (i <= curPDFFile.Pages.Count)
					{
						output.Pages.Add(curPDFFile.Pages[i]);
					}
					else
					{
						output.Pages.Add(filler.Pages[1]);
					}
				}
			}
			return true;
		}

		private int[] BuildPageRange(int startPage, int endPage)
		{

			// Equal start and end give a one-page range.
			if (startPage > endPage) throw new ArgumentException(StringTable.GetString(937334618));

			int[] pageNumber;
			// When RequiresSpecialHandling() is false, the range holds at most four pages, so
			// 2..10 gives {2, 3, 4, 5}. When it is true, 2..10 gives all nine numbers. startPage
			// is not range-checked here; that happens when the pages are copied.
			if (RequiresSpecialHandling())
				pageNumber = new int[endPage - startPage + 1];
			else
				pageNumber = new int[Math.Min(4, endPage - startPage + 1)];
			for (int i = 0; i < pageNumber.Length; i++)
			{
				pageNumber[i] = startPage + i;
				if (!RequiresSpecialHandling() && i == 3) break;
			}
			return pageNumber;
		}

		private MemoryStream[] SplitPagesToStreams(Document document)
		{
			// Index i holds page i + 1, and each page is saved through its own new Document. A
			// document with no pages yields an empty array.
			MemoryStream[] result = new MemoryStream[document.Pages.Count];
			for (int i = 0; i < document.Pages.Count; i++)
			{
				result[i] = new MemoryStream();
				Document tempDoc = new Document();

				tempDoc.Pages.Add(document.Pages[i + 1]);
				SaveDocument(tempDoc, result[i]);
			}
			return result;
		}

		private void SplitPagesToFiles(Document document, string fileNameTemplate)
		{
			// The template is checked before any page is written, so a template without the
			// placeholder produces no files.
			if (fileNameTemplate.IndexOf(StringTable.GetString(937334420)) == -1)
			  throw new ArgumentException(StringTable.GetString(937334569));

			for (int i = 0; i < document.Pages.Count; i++)
			{
				Document tempDoc = new Document();

				tempDoc.Pages.Add(document.Pages[i + 1]);
				// Every occurrence of the placeholder is replaced by the 1-based page number.
				string file = fileNameTemplate.Replace(StringTable.GetString(937334420), (i + 1).ToString());
				SaveDocument(tempDoc, file);
			}
		}

		/// <summary>
		/// Splits Document to the streams for each page.
		/// </summary>
		/// <param name="inputFile">Document to split.</param>
		/// <returns>MemoryStream representing the pages</returns>
		public MemoryStream[] SplitToPages(string inputFile)
		{
			return SplitPagesToStreams(OpenDocument(inputFile));
		}
		/// <summary>
		/// Splits Document to the streams for each page.
		/// </summary>
		/// <param name="inputStream">Document stream to split.</param>
		/// <returns>MemoryStream representing the pages</returns>
		public MemoryStream[] SplitToPages(Stream inputStream)
		{
			return SplitPagesToStreams(OpenDocument(inputStream));
		}

		/// <summary>
		/// Splits Document to the file for each page with path from template.
		/// Template should content # character which will be replaced by number of page.
		/// </summary>
		/// <param name="inputFile">Document to split.</param>
		/// <param name="fileNameTemplate">Template for file name.</param>
		public void SplitToPages(string inputFile, string fileNameTemplate)
		{
			SplitPagesToFiles(OpenDocument(inputFile), fileNameTemplate);
		}

		/// <summary>
		/// Splits Document to the file for each page with path from template.
		/// Template should content # character which will be replaced by number of page.
		/// </summary>
		/// <param name="inputStream">Document to split.</param>
		/// <param name="fileNameTemplate">Template for file name.</param>
		public void SplitToPages(Stream inputStream, string fileNameTemplate)
		{
			SplitPagesToFiles(OpenDocument(inputStream), fileNameTemplate);
		}

		/// <summary>
		/// Split document into chunks of pages.
		/// </summary>
		/// <param name="document">The document to split.</param>
		/// <param name="numberOfPage">Array of arrays of two fields. First page in the chunk. Second element is last page in the chunk.
		/// Both pages are included. Array could cover all document or only some chunk of the document.
		/// If value off first element is lower than 1, will use first page.
		/// If value off second element is bigger than document.Page.Count, will use last page.
		/// If first element greater than second index out of range exception is thrown.</param>
		/// <returns>Chunks of document.</returns>
		private MemoryStream[] SplitByRanges(Document document, int[][] numberOfPage)
		{
			// A null outer array throws before any chunk is built, and a null chunk throws when
			// the loop reaches it.
			if (numberOfPage == null) throw new ArgumentException(StringTable.GetString(937334996));
			MemoryStream[] result = new MemoryStream[numberOfPage.Length];
			for (int chunkNumber = 0; chunkNumber < result.Length; chunkNumber++)
			{
				Document tempResultChunk = new Document();
				int start, end;
				if (numberOfPage[chunkNumber] == null) throw new ArgumentException(StringTable.GetString(937334996));
				// Elements after the second are ignored. Chunks may overlap, and each one is saved
				// to its own stream. An empty outer array gives an empty result.
				if (numberOfPage[chunkNumber].Length < 2) throw new ArgumentException(StringTable.GetString(937334921));
				start = numberOfPage[chunkNumber][0];
				end = numberOfPage[chunkNumber][1];
				// The range is clamped before the order check. On a 10-page document, [0, 50]
				// gives pages 1..10 and [8, 3] throws. [12, 15] also throws, because end is
				// clamped to 10 and is then below start.
				if (start < 1)
				{
					start = 1;
				}

				if (end > document.Pages.Count)
				{
					end = document.Pages.Count;
				}
				if (start > end)
				  throw new IndexOutOfRangeException(StringTable.GetString(937334971));
				for (int pageNumber = start; pageNumber <= end; pageNumber++)
				{
					tempResultChunk.Pages.Add(document.Pages[pageNumber]);
				}
				result[chunkNumber] = new MemoryStream();
				SaveDocument(tempResultChunk, result[chunkNumber]);
			}
			return result;
		}

		/// <summary>
		/// Split document into chunks of pages.
		/// </summary>
		/// <param name="inputFile">The document to split.</param>
		/// <param name="numberOfPage">Array of arrays of two fields. First page in the chunk. Second element is last page in the chunk.
		/// Both pages are included. Array could cover all document or only some chunk of the document.
		/// If first element greater than second index out of range exception is thrown.
		/// If first element is lower than 1, will be set to 1.
		/// If second element is greater than document pages count, will be set to document pages count.</param>
		/// <returns>Chunks of document.</returns>
		public MemoryStream[] SplitToBulks(string inputFile, int[][] numberOfPage)
		{
			return SplitByRanges(OpenDocument(inputFile), numberOfPage);
		}
		/// <summary>
		/// Split document into chunks of pages.
		/// </summary>
		/// <param name="inputStream">The document to split.</param>
		/// <param name="numberOfPage">Array of arrays of two fields. First page in the chunk. Second element is last page in the chunk.
		/// Both pages are included. Array could cover all document or only some chunk of the document.
		/// If first element greater than second index out of range exception is thrown.
		/// If first element is lower than 1, will be set to 1.
		/// If second element is greater than document pages count, will be set to document pages count.</param>
		/// <returns>Chunks of document.</returns>
		public MemoryStream[] SplitToBulks(Stream inputStream, int[][] numberOfPage)
		{
			return SplitByRanges(OpenDocument(inputStream), numberOfPage);
		}

		private Document DeletePages(Document input, int[] pageNumber)
		{
			int i;
			bool[] list = new bool[input.Pages.Count];
			for (i = 0; i < input.Pages.Count; i++)
			{
				list[i] = true;
				continue;
			}

			// forming dictionary of excluding pages (true - page will stay, false - page will be deleted).
			foreach (int curPageNumber in pageNumber)
			{
				// Every number is checked before anything is deleted, so one number outside
				// 1..Count throws with the document unchanged. A duplicate only clears the same
				// flag again. An empty array deletes nothing.
				if (curPageNumber > 0 && curPageNumber <= input.Pages.Count)
				{
					list[curPageNumber - 1] = false;
				}
				else
					throw new ArgumentException(StringTable.GetString(937334850) + curPageNumber.ToString() + StringTable.GetString(937334894) + input.Pages.Count.ToString());
			}

			// deleting excess pages (page list should be walked in backward order because indexes are changed while removing process).
			for (i = input.Pages.Count; i > 0; i--)
			{
				if (!list[i - 1])
				{
					input.Pages.Delete(i);
				}
			}
			return input;
		}

		/// <summary>
		/// Builds a form object from the page (including resources and content of the source page).
		/// </summary>
		/// <param name="page">Source page (page which is processed)</param>
		/// <param name="doc">Document whose context owns the form.</param>
		/// <param name="copier">Copier used to transfer the page objects.</param>
		/// <returns>Composite form.</returns>
		private XForm BuildPageForm(Page page, Document doc, IObjectCopier copier)
		{
			// The form is built in the context of doc, so it belongs to doc and not to the
			// document that owns page.
			IDocumentContext5 context = doc.InternalDocument.GetContext();
			return XForm.FileFromPage(page, (INodeBase)context, copier);
		}
	}
}
