using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Optimization;

namespace DraneZo.Facades;

/// <summary>
/// The PdfFileEditor class is use for PDF file concatenates, inserts, deletes, extracts, divides, and page resizes.
/// <example>
/// This example demonstrates the concatenation of two PDF files to create a broader one.
/// <code>
/// // Open the source PDF files
/// FileStream sourceStream1 = new FileStream("input1.pdf", FileMode.OpenOrCreate);
/// FileStream sourceStream2 = new FileStream("input2.pdf", FileMode.OpenOrCreate);
/// 
/// // OutStream will have the resulting document
/// FileStream joinedFile = new FileStream("output.pdf", FileMode.OpenOrCreate);
/// 
/// // Create PdfFileEditor object to concatenate PDF files
/// PdfFileEditor fileEditor = new PdfFileEditor();
/// fileEditor.Concatenate(sourceStream1, sourceStream2, joinedFile);
/// 
/// // Close the streams
/// sourceStream1.Close();
/// sourceStream2.Close();
/// joinedFile.Close();
/// </code>
/// <para>
/// The following example demonstrates how to insert a PDF file inside another PDF file or in a specific page.
/// </para>
/// <code> 
/// string inFile1 = _dataDir + "input1.pdf"; 
/// string inFile2 = _dataDir + "input2.pdf"; 
/// string outFile = _dataDir + "output.pdf"; 
///
/// // Create PdfFileEditor object to concatenate PDF files 
/// PdfFileEditor fileEditor = new PdfFileEditor(); 
///
/// // Concatenate one file 
/// fileEditor.Concatenate(inFile1, inFile2, outFile); 
///
/// // Insert one PDF file that has 5 pages in a specific location. 
/// fileEditor.Insert(inFile1, 3, inFile2, 1, 5, outFile);
/// </code> 
/// This example demonstrates how to append a PDF file inside another PDF file.
/// <code> 
/// string inFile1 = _dataDir + "input1.pdf"; 
/// string inFile2 = _dataDir + "input2.pdf"; 
/// string outFile = _dataDir + "output.pdf"; 
///
/// // Create PdfFileEditor object to append PDF files 
/// PdfFileEditor fileEditor = new PdfFileEditor(); 
///
/// // Append one file that has 10 pages. 
/// fileEditor.Append(inFile1, inFile2, 1, 10, outFile); 
/// </code> 
/// This example demonstrates how to delete pages from one PDF file.
/// <code>
/// // Create PdfFileEditor object to concatenate PDF files
/// PdfFileEditor fileEditor = new PdfFileEditor();
/// 
/// // Delete pages
/// fileEditor.Delete(_dataDir + "input.pdf", new int[] { 1, 10 }, _dataDir + "output.pdf");
/// </code>
/// This example demonstrates how to extract pages from a PDF file.
/// <code>
/// // Create PdfFileEditor object to extract PDF files
/// PdfFileEditor fileEditor = new PdfFileEditor();
/// 
/// // Extract the pages from 10 to 20
/// fileEditor.Extract(_dataDir + "input.pdf", 10, 20, _dataDir + "output.pdf");
/// </code>
/// This example demonstrates the creation of a booklet from a PDF file.
/// <code>
/// // Create PdfFileEditor object to concatenate PDF files
/// PdfFileEditor fileEditor = new PdfFileEditor();
/// 
/// // Make the booklet
/// fileEditor.MakeBooklet(_dataDir + "input.pdf", _dataDir + "output.pdf");
/// </code>
/// This example demonstrates how to convert all pages of a PDF file into thumbnails.
/// <code>
/// // Create PdfFileEditor object to create the thumbnails
/// PdfFileEditor fileEditor = new PdfFileEditor();
/// 
/// // Create de thumbnails 
/// fileEditor.MakeNUp(_dataDir + "input.pdf", _dataDir + "output.pdf", 3, 3);
/// </code>
/// This example demonstrates how to split a PDF file.
/// <code>
/// // Create PdfFileEditor object to concatenate PDF files
/// PdfFileEditor fileEditor = new PdfFileEditor();
/// 
/// // Divides one file into two
/// fileEditor.SplitFromFirst(_dataDir + "input.pdf", 10, _dataDir + "output_first.pdf");
/// fileEditor.SplitToEnd(_dataDir + "input.pdf", 11, _dataDir + "output_second.pdf");
/// </code>
/// </example>
/// </summary>
public sealed partial class PdfFileEditor : IContextStore
{
    private static void MakeAnnotationNamesUnique(Document a)
    {
      DefaultValueDictionary<string, IChannelState> d = new DefaultValueDictionary<string, IChannelState>();
      foreach (Page item in a.Pages)
      {
        foreach (Annotation annotation in item.Annotations)
        {
          IChannelState b = annotation.GetRawObject();
          // Climbs from the annotation's own object through the parent key to the topmost ancestor
          // that still carries the name key, so annotations sharing an ancestor are named through
          // that one shared object rather than each on its own.
          while (b.GetDictionary().ContainsKey(MessageLookup.GetString(1580231945)))
          {
            IChannelState parent = b.GetDictionary()[MessageLookup.GetString(1580231945)].GetWav();
            // Stops at a missing parent, at a parent without a dictionary or without the name key,
            // or at a parent with the same object id; the last check keeps an entry that points at
            // itself from looping forever.
            if (parent == null || parent.GetDictionary() == null || !parent.GetDictionary().ContainsKey(MessageLookup.GetString(1580565898)) || parent.GetObjectId() == b.GetObjectId())
            {
              break;
            }
            b = parent;
          }
          // An object with no name key, even after climbing, has nothing to make unique and is
          // left as it is.
          if (!b.GetDictionary().ContainsKey(MessageLookup.GetString(1580565898)))
          {
            continue;
          }
          string text = b.GetDictionary()[MessageLookup.GetString(1580565898)].GetEpg().ReadToken();
          int num = 0;
          // The base for numbered names is built once from the original name, so counters never
          // pile up: the candidates are text2 followed by 1, then 2, and so on, never text2
          // followed by 1 and then 2.
          string text2 = string.Concat(text, MessageLookup.GetString(1580711826));
          // Moves to the next candidate while the name has the reserved ending or is already
          // recorded for a different object. A name recorded for the same object id is accepted,
          // so reaching a shared ancestor again from another annotation leaves its name alone. For
          // example, if "X" and text2 + "1" are both taken by other objects, the name becomes
          // text2 + "2".
          while (text.EndsWith(MessageLookup.GetString(1580636868)) || (d.ContainsKey(text) && d[text].GetObjectId() != b.GetObjectId()))
          {
            num++;
            text = text2 + num;
          }
          // The name is written back only when a numbered candidate was chosen; names that were
          // already free keep their original entry untouched.
          if (num > 0)
          {
            // The explicit cast requires b to also be a DocumentContext; otherwise it throws
            // InvalidCastException.
            b.GetDictionary().AddChild(MessageLookup.GetString(1580565898), (IStreamObject)new EncodedText2((DocumentContext)b, text));
          }
          // The final name is recorded even when unchanged, so annotations on later pages are
          // checked against it too.
          d[text] = b;
        }
      }
    }

    private void ConvertAndOptimize(string a, string b)
    {
      using Document document = new Document(a);
      // Compressed object streams are defined only from PDF 1.5 onward, so an older file is
      // converted to 1.5 before CompressObjects is applied.
      if (document.rawDocument.GetVersion() < 1.5)
      {
        document.Convert(new PdfFormatConversionOptions(PdfFormat.v_1_5));
      }
      document.OptimizeResources(new OptimizationOptions
      {
        CompressObjects = true
      });
      document.Save(b);
    }

    /// <summary>
    /// Concatenates the first PDF files. Previous PDF file is combined with next PDF file.
    /// </summary>
    /// <param name="inputStream">The array of PDF file streams.</param>
    /// <param name="outputStream">The stream with joined files.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Concatenate(Stream[] inputStream, Stream outputStream)
    {
      Document document = null;
      MemoryStream memoryStream = null;
      bool flag = false;
      bool usesMemoryBuffer = false;
      // The stream overload rejects UseDiskBuffer before the try block, so no input is opened and
      // no stream reaches the disposal helpers in that case.
      if (UseDiskBuffer)
      {
        throw new ArgumentException(MessageLookup.GetString(1581034773));
      }
      try
      {
        Document[] array = OpenDocuments(inputStream);
        // With IncrementalUpdates, or when PreserveUserRights is set and the first input has usage
        // rights, the first file's raw bytes become the base document and the other inputs are
        // appended to it. Otherwise every input goes into a new empty document.
        if (IncrementalUpdates || (PreserveUserRights && HasUsageRights(array[0])))
        {
          // Holds the inputs after the first. With an empty inputStream array this path cannot
          // proceed: the length becomes -1, or array[0] is read first when the usage-rights test
          // runs.
          Document[] array2 = new Document[array.Length - 1];
          for (int i = 0; i < array.Length - 1; i++)
          {
            array2[i] = array[i + 1];
          }
          // The base is opened on the output stream itself only when that stream can be read,
          // written and sought, because the later in-place save goes back into the stream the
          // document was opened from. Any other output is staged in a memory buffer and copied out
          // afterwards.
          if (outputStream.CanWrite && outputStream.CanRead && outputStream.CanSeek)
          {
            CommonHelpers.CopyStream(inputStream[0], outputStream);
            document = new Document(outputStream);
          }
          else
          {
            memoryStream = new MemoryStream();
            usesMemoryBuffer = true;
            CommonHelpers.CopyStream(inputStream[0], memoryStream);
            document = new Document(memoryStream);
          }
          // The Document that OpenDocuments created for the first input is dropped. The copy
          // opened from its raw bytes is the one that receives the remaining pages.
          array[0] = null;
          array = array2;
          flag = true;
        }
        else
        {
          document = new Document();
        }
        // Set after the base is chosen, so both the raw-copy path and the new-document path use
        // the same setting.
        document.OptimizeSize = optimizeResources;
        ConcatenateDocuments(array, ref document);
        if (flag)
        {
          // Saves into the stream the base was opened on. When that is the memory buffer, the next
          // step copies the result to the output stream.
          SaveInPlace(document);
          if (usesMemoryBuffer)
          {
            CommonHelpers.CopyStream(memoryStream, outputStream);
          }
        }
        else
        {
          SaveDocument(document, outputStream);
        }
      }
      finally
      {
        // Runs even when opening or merging throws, so the streams are handed to the disposal
        // helpers either way.
        DisposeInputStreams(inputStream);
        DisposeOutputStream(outputStream);
      }
      // Failures surface as exceptions; whenever the method returns normally, the result is true.
      return true;
    }

    /// <summary>
    /// Concatenates the first PDF files. Previous PDF file is combined with the next one.
    /// </summary>
    /// <param name="firstInputFile">The two first PDF file.</param>
    /// <param name="secInputFile">The two second PDF file.</param>
    /// <param name="blankPageFile">The blank PDF file.</param>
    /// <param name="outputFile">The output file with joined files.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Concatenate(string firstInputFile, string secInputFile, string blankPageFile, string outputFile)
    {
      using Document document = new Document();
      document.OptimizeSize = optimizeResources;
      using Document blankPageDocument = new Document(blankPageFile);
      using Document firstDocument = OpenDocument(firstInputFile);
      using Document secondDocument = OpenDocument(secInputFile);
      Document[] array = new Document[2]
      {
        firstDocument,
        secondDocument
      };
      Document[] sourceDocuments = array;
      // The pages of both sources are combined by InterleaveDocumentPages, which also receives the
      // blank-page document.
      InterleaveDocumentPages(sourceDocuments, blankPageDocument, document);
      SaveDocument(document, outputFile);
      return true;
    }

    /// <summary>
    /// Concatenates the first PDF files. Previous PDF file is combined with the next one.
    /// </summary>
    /// <param name="firstInputStream">The two first PDF file.</param>
    /// <param name="secInputStream">The two second PDF file.</param>
    /// <param name="blankPageStream">The blank page stream.</param>
    /// <param name="outputStream">The output file with joined files.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Concatenate(Stream firstInputStream, Stream secInputStream, Stream blankPageStream, Stream outputStream)
    {
      try
      {
        Document document = new Document();
        document.OptimizeSize = optimizeResources;
        Document blankPageDocument = new Document(blankPageStream);
        Document[] array = new Document[2]
        {
          OpenDocument(firstInputStream),
          OpenDocument(secInputStream)
        };
        Document[] sourceDocuments = array;
        InterleaveDocumentPages(sourceDocuments, blankPageDocument, document);
        SaveDocument(document, outputStream);
      }
      finally
      {
        // All four streams, the inputs included, go through DisposeOutputStream, even when the
        // merge throws.
        DisposeOutputStream(firstInputStream);
        DisposeOutputStream(secInputStream);
        DisposeOutputStream(blankPageStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Appends pages c..d of every document in b to a, using the same range for each document.
    /// Clashing form fields are renamed before each document's pages are added. XFA data is merged
    /// once per document, and form events are bound once after all documents are in.
    /// </summary>
    private void AppendPages(Document a, Document[] b, int c, int d)
    {
      XfaFormSync xfaFormSync = new XfaFormSync(a);
      foreach (Document document in b)
      {
        DefaultValueDictionary<string, string> renamedFields = new DefaultValueDictionary<string, string>();
        foreach (DraneZo.Forms.Field item in document.Form)
        {
          // Only fields whose partial name already exists in a are renamed, and only when
          // KeepFieldsUnique is set. Because a grows with each appended document, later documents
          // are also checked against fields brought in by earlier ones.
          if (item == null || a.Form.FindField(item.PartialName) == null || !KeepFieldsUnique)
          {
            continue;
          }
          string newValue;
          string text = SplitFileSuffix(item.PartialName, out newValue);
          int num = 0;
          string newValue2 = UniqueSuffix;
          string text2 = item.PartialName;
          // The counter starts at 1 and rises until the name is free in a. The placeholder in
          // UniqueSuffix is replaced by the counter, and the result is inserted before any bracket
          // in the name. For example, if the names with suffix 1 and 2 are taken, suffix 3 is
          // used.
          do
          {
            num++;
            newValue2 = UniqueSuffix.Replace(MessageLookup.GetString(1581032085), num.ToString());
            text2 = InsertBeforeBracket(item.PartialName, newValue2);
          }
          while (a.Form.FindField(text2) != null);
          // Keyed by the old partial name, with the new name rebuilt from the base returned by
          // SplitFileSuffix. MergeXfa uses this map to follow the rename in the XFA data.
          renamedFields[item.PartialName] = InsertBeforeBracket(text, newValue2);
          // The rename happens before the pages are added, so the copied fields carry their new
          // names into a.
          item.PartialName = text2;
        }
        List<Page> list = new List<Page>();
        // Only the start page is validated, and c > d throws; page numbers past the last page are
        // skipped. For example, 3..10 on a 5-page document appends pages 3, 4 and 5. These checks
        // run after this document's fields were renamed and after earlier documents were already
        // appended.
        ValidatePageNumber(document, c);
        if (c > d)
        {
          throw new ArgumentException(MessageLookup.GetString(1581034880));
        }
        for (int i = c; i <= d; i++)
        {
          if (i >= 1 && i <= document.Pages.Count)
          {
            list.Add(document.Pages[i]);
          }
        }
        a.Pages.Add(list);
        xfaFormSync.MergeXfa(document, renamedFields);
      }
      // Bound once, after every document's XFA data has been merged.
      xfaFormSync.BindFormEvents();
    }

    /// <summary>
    /// Appends pages of the PDF files to the end of another PDF file.
    /// </summary>
    /// <param name="inputStream">PDF file that will have a PDF file appended.</param>
    /// <param name="portStreams">The PDF files that will be appended.</param>
    /// <param name="startPage">The first page of the inserted file.</param>
    /// <param name="endPage">The last page of the inserted file.</param>
    /// <param name="outputStream">The resulting PDF files.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Append(Stream inputStream, Stream[] portStreams, int startPage, int endPage, Stream outputStream)
    {
      try
      {
        // The same startPage and endPage apply to every document in portStreams.
        Document document = OpenDocument(inputStream);
        Document[] array = OpenDocuments(portStreams);
        AppendPages(document, array, startPage, endPage);
        SaveDocument(document, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeInputStreams(portStreams);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Appends pages of the PDF files to the end of another PDF file.
    /// </summary>
    /// <param name="inputFile">PDF file that will have a PDF file appended.</param>
    /// <param name="portFiles">The PDF files that will be appended.</param>
    /// <param name="startPage">The first page of the inserted file.</param>
    /// <param name="endPage">The last page of the inserted file.</param>
    /// <param name="outputFile">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Append(string inputFile, string[] portFiles, int startPage, int endPage, string outputFile)
    {
      using Document document = OpenDocument(inputFile);
      Document[] array = OpenDocuments(portFiles);
      try
      {
        AppendPages(document, array, startPage, endPage);
        SaveDocument(document, outputFile);
      }
      finally
      {
        foreach (Document portDocument in array)
        {
          portDocument.Dispose();
        }
      }
      return true;
    }

    public bool Append(string inputFile, string portFile, int startPage, int endPage, string outputFile)
    {
      return Append(inputFile, new string[1] { portFile }, startPage, endPage, outputFile);
    }

    public bool Append(Stream inputStream, Stream portStream, int startPage, int endPage, Stream outputStream)
    {
      return Append(inputStream, new Stream[1] { portStream }, startPage, endPage, outputStream);
    }

    /// <summary>
    /// Inserts the PDF file into another PDF file in specified page.
    /// </summary>
    /// <param name="inputFile">PDF file that will have a PDF file appended.</param>
    /// <param name="insertLocation">The page in the input PDF where the PDF file will be appended.</param>
    /// <param name="portFile">The PDF file that will be appended.</param>
    /// <param name="startPage">The first page of the inserted file.</param>
    /// <param name="endPage">The last page of the inserted file.</param>
    /// <param name="outputFile">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Insert(string inputFile, int insertLocation, string portFile, int startPage, int endPage, string outputFile)
    {
      // The range is expanded into explicit page numbers, so the array overload's per-page
      // validation applies to every page in it.
      return Insert(inputFile, insertLocation, portFile, BuildPageNumberList(startPage, endPage), outputFile);
    }

    /// <summary>
    /// Inserts the PDF file into another PDF file in specified page.
    /// </summary>
    /// <param name="inputStream">PDF file that will have a PDF file appended.</param>
    /// <param name="insertLocation">The page in the input PDF where the PDF file will be appended.</param>
    /// <param name="portStream">The PDF file that will be appended.</param>
    /// <param name="startPage">The first page of the inserted file.</param>
    /// <param name="endPage">The last page of the inserted file.</param>
    /// <param name="outputStream">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Insert(Stream inputStream, int insertLocation, Stream portStream, int startPage, int endPage, Stream outputStream)
    {
      return Insert(inputStream, insertLocation, portStream, BuildPageNumberList(startPage, endPage), outputStream);
    }

    /// <summary>
    /// Inserts the PDF file into another PDF file in specified page.
    /// </summary>
    /// <param name="inputFile">PDF file that will have a PDF file appended.</param>
    /// <param name="insertLocation">The page in the input PDF where the PDF file will be appended.</param>
    /// <param name="portFile">The PDF file that will be appended.</param>
    /// <param name="pageNumber">An array of integers with selected pages.</param>
    /// <param name="outputFile">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Insert(string inputFile, int insertLocation, string portFile, int[] pageNumber, string outputFile)
    {
      using Document document = OpenDocument(inputFile);
      using Document document2 = OpenDocument(portFile);
      InsertPages(document, insertLocation, document2, pageNumber);
      SaveDocument(document, outputFile);
      return true;
    }

    /// <summary>
    /// Inserts the PDF file into another PDF file in specified page.
    /// </summary>
    /// <param name="inputStream">PDF file that will have a PDF file appended.</param>
    /// <param name="insertLocation">The page in the input PDF where the PDF file will be appended.</param>
    /// <param name="portStream">The PDF file that will be appended.</param>
    /// <param name="pageNumber">An array of integers with selected pages.</param>
    /// <param name="outputStream">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Insert(Stream inputStream, int insertLocation, Stream portStream, int[] pageNumber, Stream outputStream)
    {
      try
      {
        Document document = OpenDocument(inputStream);
        Document document2 = OpenDocument(portStream);
        InsertPages(document, insertLocation, document2, pageNumber);
        SaveDocument(document, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(portStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    private void InsertPages(Document a, int b, Document c, int[] d)
    {
      List<Page> list = new List<Page>();
      XfaFormSync xfaFormSync = new XfaFormSync(a);
      // Every requested page number is validated before any field is renamed or any page is
      // inserted, so a bad number throws while a is still unchanged. Pages are taken in the order
      // given in d.
      foreach (int num in d)
      {
        ValidatePageNumber(c, num);
        list.Add(c.Pages[num]);
      }
      // Renaming follows the same rules as in AppendPages: only names already in a, only when
      // KeepFieldsUnique is set, and counters from 1 upward until the name is free.
      DefaultValueDictionary<string, string> renamedFields = new DefaultValueDictionary<string, string>();
      foreach (DraneZo.Forms.Field item in c.Form)
      {
        if (item == null || a.Form.FindField(item.PartialName) == null || !KeepFieldsUnique)
        {
          continue;
        }
        string newValue;
        string text = SplitFileSuffix(item.PartialName, out newValue);
        int num2 = 0;
        string newValue2 = UniqueSuffix;
        string text2 = item.PartialName;
        do
        {
          num2++;
          newValue2 = UniqueSuffix.Replace(MessageLookup.GetString(1581032085), num2.ToString());
          text2 = InsertBeforeBracket(item.PartialName, newValue2);
        }
        while (a.Form.FindField(text2) != null);
        renamedFields[item.PartialName] = InsertBeforeBracket(text, newValue2);
        item.PartialName = text2;
      }
      // Pages.Insert is 1-based, so the inserted pages follow existing page b. For example,
      // insertLocation 3 makes them pages 4, 5 and so on, and 0 puts them first.
      a.Pages.Insert(b + 1, list);
      xfaFormSync.MergeXfa(c, renamedFields);
      xfaFormSync.BindFormEvents();
    }

    /// <summary>
    /// Deletes the selected pages from the existing PDF file.
    /// </summary>
    /// <param name="inputFile">The PDF file.</param>
    /// <param name="pageNumber">An array of integers with the selected pages.</param>
    /// <param name="outputFile">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Delete(string inputFile, int[] pageNumber, string outputFile)
    {
      Document document = OpenDocument(inputFile);
      // KeepPages produces the result document. A null result means nothing is saved, and this
      // overload then returns false.
      Document document2 = KeepPages(document, pageNumber);
      if (document2 != null)
      {
        SaveDocument(document2, outputFile);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Deletes the selected pages from the existing PDF file.
    /// </summary>
    /// <param name="inputStream">The PDF file.</param>
    /// <param name="pageNumber">An array of integers with the selected pages.</param>
    /// <param name="outputStream">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Delete(Stream inputStream, int[] pageNumber, Stream outputStream)
    {
      try
      {
        Document document = OpenDocument(inputStream);
        Document document2 = KeepPages(document, pageNumber);
        // When KeepPages yields null, nothing is written to outputStream.
        if (document2 != null)
        {
          SaveDocument(document2, outputStream);
        }
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Extracts the pages from the PDF file.
    /// </summary>
    /// <param name="inputFile">The PDF file.</param>
    /// <param name="startPage">The first page to extract.</param>
    /// <param name="endPage">The last page to extract.</param>
    /// <param name="outputFile">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Extract(string inputFile, int startPage, int endPage, string outputFile)
    {
      return Extract(inputFile, BuildPageNumberList(startPage, endPage), outputFile);
    }

    /// <summary>
    /// Copies the listed pages of a into b in the order given. Every number is validated before any
    /// page is added, so an invalid number leaves b empty.
    /// </summary>
    private void ExtractPages(Document a, Document b, int[] c)
    {
      List<Page> list = new List<Page>();
      int[] array = c;
      foreach (int num in array)
      {
        ValidatePageNumber(a, num);
        list.Add(a.Pages[num]);
      }
      b.Pages.Add(list);
      // Runs after the pages are in b and receives the same page numbers, with a session created
      // on b's context.
      ConcatenatePages(a, b, c, CreateConcatenationSession(b.rawDocument.GetContext()));
      // Logical structure is carried over only on request; without CopyLogicalStructure, b has
      // only the pages and what ConcatenatePages transfers.
      if (CopyLogicalStructure)
      {
        PdfFormMerger.MergePages(a, b, c);
      }
    }

    /// <summary>
    /// Returns null when a is null, or when the entry under b is missing or not a dictionary and c
    /// is false. With c set, a new stream dictionary is created and stored under b in those cases.
    /// </summary>
    private INamedValueMap GetOrCreateDictionary(INamedValueMap a, string b, bool c)
    {
      if (a == null)
      {
        return null;
      }
      INamedValueMap namedValueMap = null;
      if (a.ContainsKey(b))
      {
        namedValueMap = a[b].GetDictionary();
      }
      if (namedValueMap == null && c)
      {
        // a serves as the context for the new dictionary, so it must also be a DocumentContext;
        // otherwise the cast throws.
        namedValueMap = PdfObjectFactory.CreateStreamDictionary((DocumentContext)a, null);
        a.AddChild(b, (IStreamObject)namedValueMap);
      }
      return namedValueMap;
    }

    /// <summary>
    /// Same contract as GetOrCreateDictionary, for an array entry: a null map gives null, and a
    /// missing or non-array entry is created only when c is set.
    /// </summary>
    private IMutableNodeList GetOrCreateArray(INamedValueMap a, string b, bool c)
    {
      if (a == null)
      {
        return null;
      }
      IMutableNodeList nodeList = null;
      if (a.ContainsKey(b))
      {
        nodeList = a[b].GetSdl();
      }
      if (nodeList == null && c)
      {
        nodeList = PdfObjectFactory.CreateArray((DocumentContext)a);
        a.AddChild(b, (IStreamObject)nodeList);
      }
      return nodeList;
    }

    /// <summary>
    /// Extracts the pages from the PDF file.
    /// </summary>
    /// <param name="inputFile">The PDF file.</param>
    /// <param name="pageNumber">An array of integers with the selected pages.</param>
    /// <param name="outputFile">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Extract(string inputFile, int[] pageNumber, string outputFile)
    {
      // Both documents are disposed when the block ends, which is after the result has been saved.
      using (Document document = OpenDocument(inputFile))
      {
        using Document document2 = new Document();
        document2.OptimizeSize = optimizeResources;
        ExtractPages(document, document2, pageNumber);
        SaveDocument(document2, outputFile);
      }
      return true;
    }

    /// <summary>
    /// Extracts the pages from the PDF file.
    /// </summary>
    /// <param name="inputStream">The PDF file.</param>
    /// <param name="startPage">The first page to extract.</param>
    /// <param name="endPage">The last page to extract.</param>
    /// <param name="outputStream">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Extract(Stream inputStream, int startPage, int endPage, Stream outputStream)
    {
      return Extract(inputStream, BuildPageNumberList(startPage, endPage), outputStream);
    }

    /// <summary>
    /// Extracts the pages from the PDF file.
    /// </summary>
    /// <param name="inputStream">The PDF file.</param>
    /// <param name="pageNumber">An array of integers with the selected pages.</param>
    /// <param name="outputStream">The resulting PDF file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool Extract(Stream inputStream, int[] pageNumber, Stream outputStream)
    {
      try
      {
        Document document = OpenDocument(inputStream);
        Document document2 = new Document();
        document2.OptimizeSize = optimizeResources;
        ExtractPages(document, document2, pageNumber);
        SaveDocument(document2, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Copies pages 1..c of a into b. The loop stops at the last page if c exceeds the page count.
    /// </summary>
    private void SplitFromFirstPages(Document a, Document b, int c)
    {
      List<Page> list = new List<Page>();
      ValidatePageNumber(a, c);
      for (int i = 1; i <= c; i++)
      {
        if (i > a.Pages.Count)
        {
          break;
        }
        list.Add(a.Pages[i]);
      }
      b.Pages.Add(list);
    }

    /// <summary>
    /// Divides the PDF file into two files with the first one containing the first pages up to the specified one.
    /// </summary>
    /// <param name="inputFile">The PDF file.</param>
    /// <param name="location">The specified page.</param>
    /// <param name="outputFile">
    /// The resulting PDF file that will contains the first pages up to the specified one included.
    /// </param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool SplitFromFirst(string inputFile, int location, string outputFile)
    {
      using Document document = OpenDocument(inputFile);
      using Document document2 = new Document();
      using (MemoryStream memoryStream = new MemoryStream())
      {
        // For a PDF/A source, the empty target is converted to the same format before pages are
        // added, so the output declares the same conformance. The conversion log goes to a memory
        // stream that is discarded at the end of the block, and with ConvertErrorAction.None
        // problems are not acted on. The stream overload does not perform this step.
        if (document.IsPdfaCompliant)
        {
          document2.Convert(memoryStream, document.PdfFormat, ConvertErrorAction.None);
        }
      }
      document2.OptimizeSize = optimizeResources;
      SplitFromFirstPages(document, document2, location);
      SaveDocument(document2, outputFile);
      return true;
    }

    /// <summary>
    /// Divides the PDF file into two files with the first one containing the first pages up to the specified one.
    /// </summary>
    /// <param name="inputStream">The PDF file.</param>
    /// <param name="location">The specified page.</param>
    /// <param name="outputStream">
    /// The resulting PDF file that will contains the first pages up to the specified one included.
    /// </param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool SplitFromFirst(Stream inputStream, int location, Stream outputStream)
    {
      try
      {
        Document document = OpenDocument(inputStream);
        Document document2 = new Document();
        document2.OptimizeSize = optimizeResources;
        SplitFromFirstPages(document, document2, location);
        SaveDocument(document2, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Copies pages c through the last page of a into b; a location of 1 copies every page.
    /// </summary>
    private void SplitToEndPages(Document a, Document b, int c)
    {
      List<Page> list = new List<Page>();
      ValidatePageNumber(a, c);
      for (int i = c; i <= a.Pages.Count; i++)
      {
        if (i > a.Pages.Count)
        {
          break;
        }
        list.Add(a.Pages[i]);
      }
      b.Pages.Add(list);
    }

    /// <summary>
    /// Divides the PDF file into two files with the second one starting from a specified location onwards.
    /// </summary>
    /// <param name="inputFile">The PDF file.</param>
    /// <param name="location">The specified page.</param>
    /// <param name="outputFile">
    /// The resulting PDF file that will contains the first pages up to the specified one included.
    /// </param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool SplitToEnd(string inputFile, int location, string outputFile)
    {
      using Document document = OpenDocument(inputFile);
      using Document document2 = new Document();
      document2.OptimizeSize = optimizeResources;
      SplitToEndPages(document, document2, location);
      SaveDocument(document2, outputFile);
      return true;
    }

    /// <summary>
    /// Divides the PDF file into two files with the second one starting from a specified location onwards.
    /// </summary>
    /// <param name="inputStream">The PDF file.</param>
    /// <param name="location">The specified page.</param>
    /// <param name="outputStream">
    /// The resulting PDF file that will contains the first pages up to the specified one included.
    /// </param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool SplitToEnd(Stream inputStream, int location, Stream outputStream)
    {
      try
      {
        Document document = OpenDocument(inputStream);
        Document document2 = new Document();
        document2.OptimizeSize = optimizeResources;
        SplitToEndPages(document, document2, location);
        SaveDocument(document2, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Creates a booklet from a PDF file using pages already in the input document and puts it in the specified output file.
    /// </summary>
    /// <param name="inputFile">The input PDF file.</param>
    /// <param name="outputFile">The resulting PDF file which will contain created booklet.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeBooklet(string inputFile, string outputFile)
    {
      using Document document = new Document();
      document.OptimizeSize = optimizeResources;
      using Document document2 = OpenDocument(inputFile);
      // The sheet size is taken from page 1, so the input needs at least one page.
      Page page = document2.Pages[1];
      // BuildNUpOrder returns the left-page order in [0] and the right-page order in [1], matching
      // leftPages and rightPages in the explicit overloads.
      int[][] array = BuildNUpOrder(document2.Pages.Count);
      // Height and width are passed in the positions where the PageSize overloads pass width and
      // height, so the sheet is the first page turned sideways. For example, a 595×842 page gives
      // an 842×595 sheet, which holds two pages side by side.
      LayoutTwoUp(document2, document, array[0], array[1], page.Rect.Height, page.Rect.Width);
      SaveDocument(document, outputFile);
      return true;
    }

    /// <summary>
    /// Creates a booklet from a PDF file using pages already in the input document and puts it in the specified output file.
    /// </summary>
    /// <param name="inputStream">The input PDF file.</param>
    /// <param name="outputStream">The resulting PDF file which will contain created booklet.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeBooklet(Stream inputStream, Stream outputStream)
    {
      try
      {
        Document document = new Document();
        document.OptimizeSize = optimizeResources;
        Document document2 = OpenDocument(inputStream);
        Page page = document2.Pages[1];
        int[][] array = BuildNUpOrder(document2.Pages.Count);
        LayoutTwoUp(document2, document, array[0], array[1], page.Rect.Height, page.Rect.Width);
        SaveDocument(document, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Creates a booklet from a PDF file using pages already in the input document and puts it in the specified output file.
    /// </summary>
    /// <param name="inputFile">The input PDF file.</param>
    /// <param name="outputFile">The resulting PDF file which will contain created booklet.</param>
    /// <param name="pageSize">Size of the resultant booklet.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeBooklet(string inputFile, string outputFile, PageSize pageSize)
    {
      using Document document = new Document();
      using Document document2 = OpenDocument(inputFile);
      int[][] array = BuildNUpOrder(document2.Pages.Count);
      // The given page size is used as it is, with no swap, and unlike the overloads without a
      // size, OptimizeSize is left at its default.
      LayoutTwoUp(document2, document, array[0], array[1], pageSize.Width, pageSize.Height);
      SaveDocument(document, outputFile);
      return true;
    }

    /// <summary>
    /// Creates a booklet from a PDF file using pages already in the input document and puts it in the specified output file.
    /// </summary>
    /// <param name="inputStream">The input PDF file.</param>
    /// <param name="outputStream">The resulting PDF file which will contain created booklet.</param>
    /// <param name="pageSize">Size of the resultant booklet.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeBooklet(Stream inputStream, Stream outputStream, PageSize pageSize)
    {
      try
      {
        Document document = new Document();
        Document document2 = OpenDocument(inputStream);
        int[][] array = BuildNUpOrder(document2.Pages.Count);
        LayoutTwoUp(document2, document, array[0], array[1], pageSize.Width, pageSize.Height);
        SaveDocument(document, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Creates a booklet from a PDF file using pages already in the input document and puts it in the specified output file.
    /// </summary>
    /// <param name="inputFile">The input PDF file.</param>
    /// <param name="outputFile">The resulting PDF file which will contain created booklet.</param>
    /// <param name="leftPages">Booklet creation order used for left pages in booklet.</param>
    /// <param name="rightPages">Booklet creation order used for right pages in booklet.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeBooklet(string inputFile, string outputFile, int[] leftPages, int[] rightPages)
    {
      using Document document = new Document();
      using Document document2 = OpenDocument(inputFile);
      Page page = document2.Pages[1];
      // The caller's orders are passed through unchanged; the sheet is still the first page turned
      // sideways.
      LayoutTwoUp(document2, document, leftPages, rightPages, page.Rect.Height, page.Rect.Width);
      SaveDocument(document, outputFile);
      return true;
    }

    /// <summary>
    /// Creates a booklet from a PDF file using pages already in the input document and puts it in the specified output file.
    /// </summary>
    /// <param name="inputStream">The input PDF file.</param>
    /// <param name="outputStream">The resulting PDF file which will contain created booklet.</param>
    /// <param name="leftPages">Booklet creation order used for left pages in booklet.</param>
    /// <param name="rightPages">Booklet creation order used for right pages in booklet.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeBooklet(Stream inputStream, Stream outputStream, int[] leftPages, int[] rightPages)
    {
      try
      {
        Document document = new Document();
        Document document2 = OpenDocument(inputStream);
        Page page = document2.Pages[1];
        LayoutTwoUp(document2, document, leftPages, rightPages, page.Rect.Height, page.Rect.Width);
        SaveDocument(document, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Creates a booklet from a PDF file using pages already in the input document and puts it in the specified output file.
    /// </summary>
    /// <param name="inputFile">The input PDF file.</param>
    /// <param name="outputFile">The resulting PDF file which will contain created booklet.</param>
    /// <param name="pageSize">Size of the resultant booklet.</param>
    /// <param name="leftPages">Booklet creation order used for left pages in booklet.</param>
    /// <param name="rightPages">Booklet creation order used for right pages in booklet.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeBooklet(string inputFile, string outputFile, PageSize pageSize, int[] leftPages, int[] rightPages)
    {
      using Document document = new Document();
      using Document document2 = OpenDocument(inputFile);
      LayoutTwoUp(document2, document, leftPages, rightPages, pageSize.Width, pageSize.Height);
      SaveDocument(document, outputFile);
      return true;
    }

    /// <summary>
    /// Creates a booklet from a PDF file using pages already in the input document and puts it in the specified output file.
    /// </summary>
    /// <param name="inputStream">The input PDF file.</param>
    /// <param name="outputStream">The resulting PDF file which will contain created booklet.</param>
    /// <param name="pageSize">Size of the resultant booklet.</param>
    /// <param name="leftPages">Booklet creation order used for left pages in booklet.</param>
    /// <param name="rightPages">Booklet creation order used for right pages in booklet.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeBooklet(Stream inputStream, Stream outputStream, PageSize pageSize, int[] leftPages, int[] rightPages)
    {
      try
      {
        Document document = new Document();
        Document document2 = OpenDocument(inputStream);
        LayoutTwoUp(document2, document, leftPages, rightPages, pageSize.Width, pageSize.Height);
        SaveDocument(document, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Gets the page thumbnails within a PDF file.
    /// </summary>
    /// <param name="inputFile">The PDF file.</param>
    /// <param name="outputFile">The resulting PDF file with the thumbnails.</param>
    /// <param name="x">The n-page number to the left.</param>
    /// <param name="y">The n-page number to the top.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeNUp(string inputFile, string outputFile, int x, int y)
    {
      Document document = new Document();
      document.OptimizeSize = optimizeResources;
      Document document2 = OpenDocument(inputFile);
      // Passes -1 for both sheet dimensions where the PageSize overload passes an explicit width
      // and height.
      LayoutGrid(document2, document, x, y, -1d, -1d);
      SaveDocument(document, outputFile);
      return true;
    }

    /// <summary>
    /// Gets the page thumbnails within a PDF file.
    /// </summary>
    /// <param name="inputStream">The PDF file.</param>
    /// <param name="outputStream">The resulting PDF file with the thumbnails.</param>
    /// <param name="x">The n-page number to the left.</param>
    /// <param name="y">The n-page number to the top.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeNUp(Stream inputStream, Stream outputStream, int x, int y)
    {
      try
      {
        Document document = new Document();
        // This overload sets OptimizeSize from optimizeResources.
        document.OptimizeSize = optimizeResources;
        Document document2 = OpenDocument(inputStream);
        LayoutGrid(document2, document, x, y, -1d, -1d);
        SaveDocument(document, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Gets the page thumbnails within a PDF file.
    /// </summary>
    /// <param name="inputStream">The PDF file.</param>
    /// <param name="outputStream">The resulting PDF file with the thumbnails.</param>
    /// <param name="x">The n-page number to the left.</param>
    /// <param name="y">The n-page number to the top.</param>
    /// <param name="pageSize">Result page size.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeNUp(Stream inputStream, Stream outputStream, int x, int y, PageSize pageSize)
    {
      try
      {
        Document document = new Document();
        Document document2 = OpenDocument(inputStream);
        LayoutGrid(document2, document, x, y, pageSize.Width, pageSize.Height);
        SaveDocument(document, outputStream);
      }
      finally
      {
        DisposeOutputStream(inputStream);
        DisposeOutputStream(outputStream);
      }
      return true;
    }

    /// <summary>
    /// Creates n-up documents where the additional pages are placed on a single physical page.
    /// </summary>
    /// <param name="firstInputFile">The first file.</param>
    /// <param name="secondInputFile">the second file.</param>
    /// <param name="outputFile">The resulting file.</param>
    /// <returns>
    /// True if the operation is completed successfully and False if it failed.
    /// </returns>
    public bool MakeNUp(string firstInputFile, string secondInputFile, string outputFile)
    {
      // Both files are passed to the array overload in order, with false as the final argument.
      return MakeNUp(new string[2] { firstInputFile, secondInputFile }, outputFile, false);
    }
}
