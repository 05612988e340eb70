/*
 * Turns a stream in any supported spreadsheet, text, markup, ebook or image format into the
 * contents of one existing Workbook. Read is the entry point: it makes the stream seekable, meters
 * it in PreInit, detects the format in GetLoadFormat from the first eight bytes, the load options,
 * a text or image probe and the file extension, then sends the stream to a format reader. Each
 * path calls InitRead before parsing, which resets the workbook's limits, settings and theme, so
 * InitRead must come first. Compound files and zip packages are probed further inside, by stream
 * or entry names. After the readers that break out of the dispatch, Read runs shared finishing
 * steps.
 */
using System;
using System.IO;
using Aspose.Cells.Xls;
using Aspose.Ss;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Drawing;
using Aspose.Cells.HTML;
using Aspose.Cells.SSML;
using Aspose.Cells.Xml;
using Aspose.Cells.Ods;
using Aspose.Cells.Json;
using Aspose.Cells.CSV;
using Aspose.Cells.Dbf;
using Aspose.Cells.EPUB;
using Aspose.Cells.Helper;
using Aspose.Cells.Numbers9;
using Aspose.Cells.Numbers13;
using Aspose.Cells.CHM;
using Aspose.Cells.Kindle;
using Aspose.Cells.Converter.Dif;

namespace Aspose.Cells
{
	/// <summary>
	/// Handles cells reading
	/// </summary>
	class CellsReader
	{
        /// <summary>
        /// Set by the XLS, ODS, EPUB and encrypted-OOXML paths; while it stays false, Read clears
        /// the workbook password after dispatch.
        /// </summary>
        private bool IsEncrypted=false;
		/// <summary>
		/// May be null; used for the extension fallback, for naming the first sheet after an Excel
		/// 2–4 load, and passed to the JSON and image readers.
		/// </summary>
		string fileName;
		/// <summary>
		/// The seekable stream being parsed; ReadZipFile takes its own stream argument, which hides
		/// this field inside that method.
		/// </summary>
		Stream stream;
		/// <summary>
		/// Set only by GetLoadFormat; it stays Unknown when nothing matched, and for streams of
		/// eight bytes or more that makes Read's dispatch throw.
		/// </summary>
		FileFormatType loadFormat;
		/// <summary>
		/// Target of every reader; ReadExcel4 swaps in a temporary workbook and restores this one
		/// before the final load.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		Workbook workbook;
		/// <summary>
		/// Only stores the target workbook; the document is read by a later call to Read.
		/// </summary>
		internal CellsReader(Workbook workbook)
		{
			// -1 means no separator was detected; GetLoadFormat sets it only to ';', and ReadCSV
			// uses it only for CSV input without TxtLoadOptions.
			_seperator=-1;
			this.workbook=workbook;
		}
		/// <summary>
		/// Never null once Read has run, because a null argument is replaced by a default
		/// LoadOptions, so the other methods use it without checks.
		/// </summary>
		private LoadOptions loadOptions;
        /// <summary>
        /// The CSV separator.
        /// </summary>
		int _seperator;
		internal void Read(string fileName, Stream originalStream, LoadOptions options)
		{
			this.fileName=fileName;
            // A seekable stream is needed because GetLoadFormat reads eight bytes and seeks back,
            // and ReadBook and ReadWorkbook peek and rewind the same way.
            if (originalStream.CanSeek == false)
            {
                stream = Aspose.Cells.Internal.Porting.PalStreamUtil.ToSeekableStream(originalStream);
            }
            else
            {
                stream = originalStream;
            }
			workbook.FileName=fileName;
			loadOptions=options==null?new LoadOptions():options;
			// Must run before GetLoadFormat: it rewinds a stream left at its end, so the signature
			// read starts at the first byte.
			PreInit();
			GetLoadFormat();
			// Streams shorter than eight bytes cannot hold a signature, so GetLoadFormat chose
			// their format from the options, the extension or a CSV default.
			if(stream.Length<8)
			{
				if(stream.Length==0)
				{
					// An empty stream gives a blank default workbook; a zero-length file with an
					// unknown extension is treated as Xlsx.
					InitRead(loadFormat==FileFormatType.Unknown?FileFormatType.Xlsx:loadFormat, false);
					return;
				}
				// The listed formats go on to the normal dispatch below; any other short input
				// becomes a blank workbook and raises a format warning if a callback is set.
				switch(loadFormat)
				{
					case FileFormatType.Csv:
					case FileFormatType.Tsv:
					case FileFormatType.Pdf:
					case FileFormatType.Bmp:
					case FileFormatType.Emf:
					case FileFormatType.Wmf:
					case FileFormatType.Jpg:
					case FileFormatType.Png:
					case FileFormatType.Gif:
                    case FileFormatType.Json:
						break;
					default:
						InitRead(loadFormat, false);
						if(workbook.Settings._LoadOptions.WarningCallback!=null)
							workbook.Settings._LoadOptions.WarningCallback.Warning(new WarningInfo(ExceptionType.FileFormat, "Unsupported file format"));
						return;
				}
			}
            // Cases that break go on to the finishing steps after this switch; Excel95, Json,
            // images and Excel 2–4 return and skip them.
            switch (loadFormat)
			{
				case FileFormatType.Excel97To2003:
                    ReadCompoundFile();
					break;

				case FileFormatType.Xlsx:
				case FileFormatType.Xlsm:
				case FileFormatType.Xltx:
				case FileFormatType.Xltm:
				case FileFormatType.Xlam:
				case FileFormatType.Ods:
                case FileFormatType.Xlsb:
                case FileFormatType.Ots:
                case FileFormatType.Numbers:
                case FileFormatType.Sxc:
                case FileFormatType.Numbers35:
                case FileFormatType.Epub:
					// ReadZipFile detects the real package type again from its entries, so the
					// format chosen here only selects the zip path.
					ReadZipFile(stream);
					break;
                case FileFormatType.Azw3:
                    InitRead(loadFormat, true);
                    Azw3Reader azw3Reader = new Azw3Reader(workbook, loadOptions);
                    azw3Reader.Read(stream);
                    break;
                case FileFormatType.Chm:
                    InitRead(loadFormat, true);
                    ChmReader chmReader = new ChmReader(workbook, loadOptions);
                    chmReader.Read(stream);
                    break;
                case FileFormatType.Csv:
                case FileFormatType.Tsv:
                case FileFormatType.Dif:
                case FileFormatType.Dbf:
					ReadCSV(loadFormat);
					break;
                case FileFormatType.Html:
                case FileFormatType.XHtml:
					InitRead(loadFormat, true);
                    HTMLReader reader = new HTMLReader(workbook, loadOptions);
					reader.ReadHtml(stream);
					break;
				case FileFormatType.MHtml:
					InitRead(FileFormatType.MHtml, true);
					MHtmlReader reader2=new MHtmlReader(workbook, loadOptions);
					reader2.ReadMhtml(stream);
					break;
				case FileFormatType.SpreadsheetML:
					InitRead(FileFormatType.SpreadsheetML, true);
					SSMLImporter _reader=new SSMLImporter();
					_reader.ImportObj(stream, workbook, loadOptions);
					break;
				case FileFormatType.Xml:
					// XML is imported into a blank workbook that uses the Xlsx limits.
					InitRead(FileFormatType.Xlsx, false);
					ImportXml importXml=new ImportXml(workbook);
					importXml.Read(stream, options);
					break;
				case FileFormatType.Fods:
					InitRead(FileFormatType.Fods, true);
					FlatODSReader fods=new FlatODSReader(workbook, loadOptions);
					fods.Read(stream);
					break;
				case FileFormatType.Excel95:
					InitRead(FileFormatType.Excel95, true);
					Biff5Reader r5=new Biff5Reader(workbook, loadOptions, 5);
					r5.ReadWorkbookStream(stream);
					r5.FinishWorkbook();
					return;
				case FileFormatType.Json:
					InitRead(FileFormatType.Json, false);
					JsonFileReader reader3=new JsonFileReader(workbook);
					reader3.Read(fileName, stream, options);
					return;
				case FileFormatType.Tiff:
				case FileFormatType.Svg:
				case FileFormatType.Bmp:
				case FileFormatType.Emf:
				case FileFormatType.Wmf:
				case FileFormatType.Jpg:
				case FileFormatType.Png:
				case FileFormatType.Gif:
					// Images get a blank Xlsx-limited workbook, and the detected image type is
					// passed on so ImageReader knows how to decode it.
					InitRead(FileFormatType.Xlsx, false);
					ImageReader reader4=new ImageReader(workbook);
					reader4.Read(fileName, stream, options, loadFormat);
					return;
				case FileFormatType.Excel4:
				case FileFormatType.Excel3:
				case FileFormatType.Excel2:
					// ReadExcel4 loads through an Xlsx round trip into the target workbook, so
					// nothing after this switch is needed.
					ReadExcel4(stream, loadFormat);
					return;
				default:
					throw new CellsException(ExceptionType.FileFormat, "This file's format is not supported or you don't specify a correct format.");
			}
			// Any password set while reading is cleared unless a reader reported the file as
			// encrypted.
			if(IsEncrypted==false)
				workbook.Settings.Password=null;
			IStylePool stylePool=workbook.Worksheets.StylePool;
			// When fewer than 15 style records exist and the pool is built-in, the default styles
			// are created so later style lookups have entries.
			if(stylePool.CeilingXF<15&&stylePool.IsBuiltIn)
				((XfCollection) stylePool).CreateDefaultStyles();
			// Only sheets of type Worksheet have their formula flags synced; other sheet types are
			// skipped.
			foreach(Worksheet worksheet in workbook.Worksheets)
			{
				if(worksheet.Type == SheetType.Worksheet)
					worksheet.Cells.FormulaPool.SyncFlags();
			}
            // The interrupt monitor is detached once loading ends.
            workbook.InterruptMonitor = null;
		}

        /// <summary>
        /// To read CSV / TSV file
        /// </summary>
        /// <param name="fileFormatType"></param>
		private void ReadCSV(FileFormatType fileFormatType)
		{
			// InitRead replaces the workbook settings, so it must run before the encoding is
			// copied into those settings below.
			InitRead(fileFormatType, true);
			TxtLoadOptions option=null;
			// Caller-supplied text options are used as given; only a non-default encoding is
			// copied into the settings.
			if(loadOptions is TxtLoadOptions)
			{
				option=(TxtLoadOptions)loadOptions;
				if(option.IsDefaultEncoding == false)
					workbook.Settings.Encoding = option.Encoding;
			}
			else  
			{
				// Without text options: CSV uses the detected ';' separator when one was found,
				// and TSV, DIF and DBF get a tab separator.
				option=new TxtLoadOptions();
				if (fileFormatType == FileFormatType.Csv)
				{
					if (_seperator != -1)
						option.Separator= (char) _seperator;
				}
				else
				{
					option.Separator = '\t';
				}
				if (workbook.Settings.IsDefaultEncoding == false)
					option.Encoding = workbook.Settings.Encoding;
			}
			StreamReader sr;
			// With a default encoding, StreamReader is given none and uses its own default
			// handling.
			if(option.IsDefaultEncoding)
			{
				sr=new StreamReader(stream);
			}
			else 
				sr=new StreamReader(stream, option.Encoding);
            switch (fileFormatType)
            {
                case FileFormatType.Dif:
                    DifReader reader2 = new DifReader();
                    // DIF is parsed from the text reader into the first worksheet, starting at row
                    // 0, column 0.
                    reader2.Read(sr, workbook.Worksheets[0].Cells, 0, 0, option);
                    break;
                case FileFormatType.Dbf:
                    DbfReader reader3 = new DbfReader();
                    // DBF is binary, so it reads the raw stream and the StreamReader is not used.
                    reader3.Read(stream, workbook.Worksheets[0].Cells, 0, 0);
                    break;
                default:
                    // CSV and TSV are parsed from the first cell of the first worksheet.
                    WorkbookTextReader.Read(sr, workbook.Worksheets[0].Cells, 0, 0, option);
                    break;
            }
		}

        /// <summary>
        /// To read OLE compound file.
        /// </summary>
		private void ReadCompoundFile()
		{
			Ss.FileSystem fileSystem = null;
			// A CellsException while opening the compound file is reported as a corrupt file: with
			// a warning callback the load goes on with a blank workbook; otherwise it throws.
			try
			{
				fileSystem = new Aspose.Ss.FileSystem(stream);
			}
			catch (CellsException)
			{
				if (loadOptions.WarningCallback != null)
				{
					WarningInfo warning=new WarningInfo(ExceptionType.IO, "File is corrupted");
					loadOptions.WarningCallback.Warning(warning);
				}
				else
				{
					throw new CellsException(ExceptionType.IO, "File is corrupted");
				}
				InitRead(FileFormatType.Excel97To2003, false);
				return;
			}

			// A corrupt file system only raises a warning when a callback exists, and probing then
			// continues.
			if (fileSystem.IsCorrupted)
			{
			    if (loadOptions.WarningCallback != null)
			    {
			        WarningInfo warning=new WarningInfo(ExceptionType.IO, "File is corrupted");
			        loadOptions.WarningCallback.Warning(warning);
			    }
			    else
			    {
			        throw new CellsException(ExceptionType.IO, "File is corrupted");
			    }
			}

			// Stream names are tested in a fixed order, so a file with both EncryptionInfo and
			// EncryptedPackage takes the decryption path.
			if (fileSystem.Root == null)
			{
				if (loadOptions.WarningCallback != null)
				{
					WarningInfo warning=new WarningInfo(ExceptionType.IO, "File is corrupted");
					loadOptions.WarningCallback.Warning(warning);
				}
				else
				{
					throw new CellsException(ExceptionType.IO, "File is corrupted");
				}
				InitRead(FileFormatType.Excel97To2003, false);
			}
			else if (fileSystem.Root.GetStream("EncryptionInfo") != null)
			{
				ReadEncrypt07(fileSystem);
			}
			else if (fileSystem.Root.GetStream("Workbook") != null)
			{
				// Both spellings of the workbook stream lead to the same reader; check=true lets
				// ReadWorkbook pass older BIFF streams on to ReadBook.
				ReadWorkbook(fileSystem, "Workbook", true);
			}
			else if (fileSystem.Root.GetStream("WORKBOOK") != null)
			{
				ReadWorkbook(fileSystem, "WORKBOOK", true);
			}
			else if (fileSystem.Root.GetStream("Book") != null)
			{
				// A stream named Book goes to ReadBook, which chooses the BIFF reader from the
				// stream's header.
				ReadBook(fileSystem, "Book");
			}
			else if (fileSystem.Root.GetStream("WordDocument") != null)
			{
				// Word and PowerPoint compound files are rejected with a message naming the kind
				// of file.
				throw new CellsException(ExceptionType.FileFormat, "This is a word doc file.");
			}
			else if (fileSystem.Root.GetStream("PowerPoint Document") != null)
			{
				throw new CellsException(ExceptionType.FileFormat, "This is a PowerPoint file.");
			}
			else if (fileSystem.Root.GetStream("Package") != null)
			{
				// An embedded Package stream is read again through Read with the same options, so
				// format detection, metering and the finishing steps all run for it.
				Read(fileName, fileSystem.Root.GetStream("Package"), loadOptions);
			}
			else if (fileSystem.Root.GetStream("EncryptedPackage") != null)
			{
				// EncryptedPackage without EncryptionInfo cannot be decrypted here, so a
				// permission error is thrown.
				throw new CellsException(ExceptionType.Permission, "Permission is required to open this file.");
			}
			else
			{
				throw new CellsException(ExceptionType.FileFormat, "This file's format is not supported or you don't specify a correct format.");
			}
		}

		/// <summary>
		/// Reads an Excel 2, 3 or 4 stream into a temporary workbook, saves that as Xlsx in memory
		/// and loads the result into the real workbook through ReadZipFile.
		/// </summary>
		private void ReadExcel4(Stream dataStream, FileFormatType fileFormatType)
		{
			Workbook newWorkbook=new Cells.Workbook();
			Workbook oldWorkbook=workbook;
			workbook=newWorkbook;
			// With the field swapped, this InitRead resets the temporary workbook, not the
			// caller's.
			InitRead(fileFormatType, true);
			Biff4Reader biff4Reader=null;
			switch(fileFormatType)
			{
				case FileFormatType.Excel4:
					biff4Reader=new Biff4Reader(workbook, loadOptions, 4);
					break;
				case FileFormatType.Excel3:
					biff4Reader=new Biff3Reader(workbook, loadOptions, 3);
					break;
				case FileFormatType.Excel2:
					biff4Reader=new Biff2Reader(workbook, loadOptions, 2);
					break;
			}
			if(biff4Reader==null)
				return;
			biff4Reader.ReadWorkbookStream(dataStream);
			biff4Reader.FinishWorkbook();
			// After saving, the field is restored before ReadZipFile, so the zip load and its
			// InitRead fill the original workbook.
			using(MemoryStream ms=new MemoryStream())
			{
				workbook.Save(ms, SaveFormat.Xlsx);
				ms.Seek(0, SeekOrigin.Begin);
				workbook=oldWorkbook;
				ReadZipFile(ms);
				if(string.IsNullOrEmpty(fileName)==false
					&&workbook.Worksheets[0].Name=="Sheet1")
				{
					// When the first sheet still has the default name, it takes the file name up
					// to the first dot: "report.v2.xls" becomes "report", and longer names are cut
					// to 31 characters.
					string shortName=Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(fileName);
					int index=shortName.IndexOf('.');
					if(index!=-1)
						shortName=shortName.Substring(0, index);
					if(shortName.Length>31)
						shortName=shortName.Substring(0, 31);
					workbook.Worksheets[0].Name=shortName;
				}
			}
		}

	    /// <summary>
	    /// Peeks six bytes and rewinds, so the chosen reader starts at the first byte of the Book
	    /// stream.
	    /// </summary>
	    private void ReadBook(Ss.FileSystem fileSystem, string key)
	    {
	        var bookStream = fileSystem.Root.GetStream(key);
	        var bytes = new byte[6];
	        bookStream.Read(bytes, 0, bytes.Length);
	        bookStream.Seek(-6, SeekOrigin.Current);
	        // The first four bytes, read as one int, pick the Excel 4, 3 or 2 reader; all three go
	        // through ReadExcel4.
	        var version = BitConverter.ToInt32(bytes, 0);
	        switch (version)
	        {
	            case 394249:
	                ReadExcel4(bookStream, FileFormatType.Excel4);
	                break;

	            case 393737:
	                ReadExcel4(bookStream, FileFormatType.Excel3);
	                break;

	            case 262153:
	                ReadExcel4(bookStream, FileFormatType.Excel2);
	                break;

	            default:
	                // This exact six-byte header goes to ReadWorkbook with check=false, so
	                // ReadWorkbook cannot send it back here and loop.
	                if (bytes[0] == 9 && bytes[1] == 8 && bytes[2] == 16 && bytes[3] == 0 && bytes[4] == 0 && bytes[5] == 6)
	                {
	                    ReadWorkbook(fileSystem, key, false);
	                }
	                else
	                {
	                    // Other headers are read as Excel 95. The Book entry is removed from the
	                    // file system after its stream object was fetched, and that object is then
	                    // read.
	                    fileSystem.Root.Remove(key);

	                    InitRead(FileFormatType.Excel95, true);

	                    var r7 = new Biff7Reader(workbook, loadOptions, 7);
	                    r7.CompoundFile = fileSystem;
	                    r7.ReadWorkbookStream(bookStream);
	                    XlsWorkbookReader.ReadProperties(fileSystem, workbook.Worksheets);
	                    r7.InitOleObjects();
	                    // The compound file is attached to the reader, and the workbook's
	                    // reference to it is cleared before FinishWorkbook.
	                    workbook.Worksheets.CompoundFile = null;
	                    r7.FinishWorkbook();
	                }

	                break;
	        }
	    }

	    /// <summary>
	    /// With check set, a header whose bytes 4 and 5 are 0 and 5 is passed to ReadBook as an
	    /// older BIFF stream.
	    /// </summary>
	    private void ReadWorkbook(Ss.FileSystem fileSystem, string key, bool check)
        {
            if (check)
            {
                var bracData = fileSystem.Root.GetStream(key);
                var bytes = new byte[6];
                bracData.Read(bytes, 0, bytes.Length);
                bracData.Seek(-6, SeekOrigin.Current);
                if (bytes[4] == 0 && bytes[5] == 5)
                {
                    ReadBook(fileSystem, key);
                    return;
                }
            }

            // For this format InitRead adds no default sheets; the XLS reader fills the
            // worksheets.
            InitRead(FileFormatType.Excel97To2003, true);
			// A document-properties filter reads only the property streams and keeps the file
			// system; FinishWorkbook is not called on this branch.
			if(loadOptions.LoadFilter.LoadDataFilterOptions==LoadDataFilterOptions.DocumentProperties)
			{
				XlsWorkbookReader.ReadProperties(fileSystem, workbook.Worksheets);
				workbook.Worksheets.CompoundFile=fileSystem;
			}
			else
			{
				XlsWorkbookReader reader=new XlsWorkbookReader(workbook, loadOptions, 8);
				reader.Read(fileSystem, key);
				// The compound file is kept on the worksheets only when reading did not mark it as
				// corrupted.
				if (!fileSystem.IsCorrupted)
				{
					workbook.Worksheets.CompoundFile=fileSystem;
				}
                // The encryption flag comes from the XLS reader and decides whether Read keeps the
                // password.
                IsEncrypted=reader.IsEncrypted;
                reader.FinishWorkbook();
			}
		}
		/// <summary>
		/// Handles an OOXML package inside an encrypted compound file; IsEncrypted is set first, so
		/// Read keeps the password whatever happens below.
		/// </summary>
		private void ReadEncrypt07(Ss.FileSystem fileSystem)
			{
			IsEncrypted=true;
            Stream dataStream= EncryptionHelper.Decrypt2007(fileSystem, loadOptions.Password);
          
            // When decryption returns null, the workbook is reset to a blank Xlsx-limited default,
            // the same steps as InitRead with isValid false.
            if (dataStream == null)
            {
                this.workbook.InitExcelLimitation(FileFormatType.Xlsx);
                this.workbook.m_settings = new WorkbookSettings(this.workbook, this.loadOptions, loadOptions.FontConfigs);
                this.workbook.m_ThemeData = new Aspose.Cells.OpenXML.DataTheme(true);
                this.workbook.Worksheets.InitDefault(UInt16.MaxValue);
            }
            else
            {
                // Document properties are read from the compound file before the decrypted zip is
                // loaded.
                XlsWorkbookReader.ReadProperties(fileSystem, this.workbook.Worksheets);
                ReadZipFile(dataStream);
                // The compound file is kept on the worksheets only if its root has entries.
                if(fileSystem.Root.Count>0)
                    workbook.Worksheets.CompoundEncryptedXlsx = fileSystem;
            }
            
            }
		/// <summary>
		/// Applies the license from the load options, makes the stream seekable and rewinds it if
		/// it sits at its end, then records metering.
		/// </summary>
		private void PreInit()
				{
			this.workbook.AccessCache.SetVentureLicense(this.loadOptions.VentureLicense);
			if(!stream.CanSeek)
				{
					stream=Aspose.Cells.Internal.Porting.PalStreamUtil.ToSeekableStream(stream);
				}
			else if (stream.Length == stream.Position)
				{
					stream.Seek(0, SeekOrigin.Begin);
				}
				if (stream.Length == 0)
				{
					MeteredHelper.IncreaseCredit(1);
				}
				else
				{
					// Metering counts one credit per started 20 MB: 1 byte gives 1, exactly 20 MB
					// gives 1, and 20 MB plus one byte gives 2; an empty stream still counts 1.
					MeteredHelper.IncreaseCredit((stream.Length + 20*1024*1024 - 1) / (20*1024*1024));
					MeteredHelper.IncreaseCount(stream.Length);
				}
				
				}
		/// <param name="type"></param>
		/// <param name="isValid">Is default content is valid</param>
		private void InitRead(FileFormatType type, bool isValid)
		{
			// Every reader path calls this before parsing, since it replaces the limits, settings
			// and theme. With isValid false it always adds the default sheets with
			// UInt16.MaxValue; otherwise the value depends on the format.
			workbook.InitExcelLimitation(type);
			this.workbook.m_settings=new WorkbookSettings(workbook, this.loadOptions, this.loadOptions.FontConfigs);
			workbook.m_ThemeData=new DataTheme(true);
			if(!isValid)
			{
				workbook.Worksheets.InitDefault(UInt16.MaxValue);
				return;
			}
			switch(type)
			{
				case FileFormatType.Excel95:
				case FileFormatType.Excel4:
				case FileFormatType.Excel3:
				case FileFormatType.Excel2:
					workbook.Worksheets.InitDefault(UInt16.MaxValue);
					break;
				// Excel 97–2003 gets no default sheets here, because the XLS reader builds them.
				case FileFormatType.Excel97To2003:
					break;
				case FileFormatType.Xlsb:
					// Xlsb and the Xlsx family use 17; the OpenDocument and Numbers formats use
					// 49; all others use UInt16.MaxValue.
					workbook.Worksheets.InitDefault(17);
					break;
				case FileFormatType.Xlsx:
				case FileFormatType.Xlsm:
				case FileFormatType.Xltx:
				case FileFormatType.Xltm:
				case FileFormatType.Xlam:
					workbook.Worksheets.InitDefault(17);
					break;
				case FileFormatType.Ods:
				case FileFormatType.Numbers:
				case FileFormatType.Fods:
				case FileFormatType.Sxc:
				case FileFormatType.Numbers35:
				case FileFormatType.Json:
					workbook.Worksheets.InitDefault(49);
					break;
				case FileFormatType.Html:
				case FileFormatType.MHtml:
					workbook.Worksheets.InitDefault(UInt16.MaxValue);
					break;
				default:
					workbook.Worksheets.InitDefault(UInt16.MaxValue);
					break;
			}

		}

	    /// <summary>
	    /// Loads the zip into a DataKeepWhole and finds the package type, first from its content
	    /// types, then from entry names.
	    /// </summary>
	    private void ReadZipFile(Stream stream)
	    {
	        DataKeepWhole dataKeepWhole = new DataKeepWhole();
	        dataKeepWhole.OriginFile = new DataKeepOriginFile();
	        dataKeepWhole.OriginFile.LoadData(stream);
	        var fileData = dataKeepWhole.OriginFile.zFile;
	        FileFormatInfo fileFormatInfo = new FileFormatInfo();
	        if (!FileFormatUtil.ReadContentTypes(fileData, fileFormatInfo))
	        {
	            // Without content types, entry names decide: content.xml means OpenDocument,
	            // index.xml means Numbers, and index.zip or .iwpv2 means Numbers35, with .iwpv2
	            // marked encrypted.
	            if (fileData.FindEntry("content.xml", true) != -1)
	            {
	                FileFormatUtil.GetOpenOfficeFileInfo(fileFormatInfo, fileData);
	            }
	            else if (fileData.FindEntry("index.xml", true) != -1)
	            {
	                fileFormatInfo.m_FileFormatType = FileFormatType.Numbers;
	            }
	            else if (fileData.FindEntry("index.zip",true)!=-1)
	            {
	                fileFormatInfo.m_FileFormatType = FileFormatType.Numbers35;
	            }
	            else if (fileData.FindEntry(".iwpv2", true) != -1)
	            {
	                fileFormatInfo.m_FileFormatType = FileFormatType.Numbers35;
	                fileFormatInfo.m_IsEncrypted = true;
	            }
	            else
	            {
	                if (FileFormatUtil.IsNumber2014(fileData))
	                {
	                    fileFormatInfo.m_FileFormatType = FileFormatType.Numbers35;
	                }
	                else
	                {
	                    // When no marker entry is found, Numbers 2014 is checked before the
	                    // general guess.
	                    FileFormatUtil.Guess(fileData, fileFormatInfo);
	                }
	                    
                }
	        }
	        // InitRead uses the type detected here, not Read's loadFormat, so a zip first seen as
	        // Xlsx can still be set up as Ods.
	        this.InitRead(fileFormatInfo.FileFormatType, true);
            switch (fileFormatInfo.FileFormatType)
	        {
                case FileFormatType.Ods:
                case FileFormatType.Ots:
                case FileFormatType.Sxc:
                    var fodsreader = new ODSWorkbookReader(this.workbook, this.loadOptions);
                    fodsreader.Read(fileData);
                    this.IsEncrypted = fodsreader.IsEncrypted;
                    break;
                case FileFormatType.Numbers:
                    var impNumbers = new ImpNumbers(this.workbook, fileData, this.loadOptions);
                    impNumbers.Read();
                    break;
                case FileFormatType.Numbers35:
                    // Encrypted Numbers35 packages are rejected before any parsing.
                    if (fileFormatInfo.m_IsEncrypted)
                    {
                        throw new CellsException(ExceptionType.FileFormat, "Encrypted numbers file is not supported");
                    }
                    var impNumbers2 = new ImpNumbers13(this.workbook, fileData, this.loadOptions);
                    impNumbers2.Read();
                    break;
                case FileFormatType.Xlsx:
                case FileFormatType.Xlsm:
                case FileFormatType.Xltx:
                case FileFormatType.Xltm:
                case FileFormatType.Xlam:
                    // The zip data is attached to the workbook before ImpWhole.ReadFromZip and
                    // dropped afterwards unless m_KeepUnparsedData is set; the flag passed is true
                    // for the Xlsx family and false for Xlsb.
                    this.workbook.OpenXMLKeepData = dataKeepWhole;
                    ImpWhole.ReadFromZip(this.workbook, this.loadOptions, true);
                    if (!this.loadOptions.m_KeepUnparsedData)
                    {
                        this.workbook.OpenXMLKeepData = null;
                    }
                    break;
                case FileFormatType.Xlsb:
                    this.workbook.OpenXMLKeepData = dataKeepWhole;
                    ImpWhole.ReadFromZip(this.workbook, this.loadOptions, false);
                    if (!this.loadOptions.m_KeepUnparsedData)
                    {
                        this.workbook.OpenXMLKeepData = null;
                    }
                    break;
                case FileFormatType.Epub:
                    var epubReader = new EpubReader(this.workbook, this.loadOptions);
                    epubReader.Read(fileData);
                    this.IsEncrypted = epubReader.IsEncrypted;
                    break;
                default:
                    // Any other detected type throws; the message adds the format's extension with
                    // its first character dropped, or no name when the type is Unknown.
                    string str = (fileFormatInfo.FileFormatType == FileFormatType.Unknown) ? null : FileFormatUtil.FileFormatFormatToExtension(fileFormatInfo.FileFormatType, null);
                    throw new CellsException(ExceptionType.FileFormat, (str == null) ? "Unsupport file format." : ("Unsupport file format: " + str.Substring(1)));
            }
        }
		
		
        /// <summary>
        /// Check file format type.
        /// </summary>
		private void GetLoadFormat()
		{
			// Sets loadFormat and may set _seperator. A detected binary signature wins over an
			// explicit LoadFormat; the options are used only when no signature matches.
			loadFormat=FileFormatType.Unknown;
			if(stream.Length<8)
			{
				// Under eight bytes, an explicit format is used; with Auto, an empty stream goes
				// by the file extension and a non-empty one defaults to CSV.
				if(loadOptions.LoadFormat!=LoadFormat.Auto)
					loadFormat=LoadFormatToFileFormatTo(loadOptions.LoadFormat); 
				else
				{
					if(stream.Length==0)
					{
						string ext=Path.GetExtension(fileName);
						loadFormat=FileFormatUtil.ExtensionToFileFormatFormat(ext, loadFormat);
					}
					else
						loadFormat=FileFormatType.Csv;
				}
				return;
			}
			else
			{
			    var br = new BinaryReader(stream);
			    var tag = br.ReadInt64();
			    var r0 = (int) (tag & 0xFFFF);
                // Seeking back eight bytes leaves the stream where it was for later probes and
                // readers.
                stream.Seek(-8, SeekOrigin.Current);
                // For this exact signature, streams shorter than 64 bytes return with Unknown,
                // which makes Read throw the unsupported-format error.
                if (tag == -2226271756974174256)
                {
                    if(stream.Length<64)
                        return;
                    loadFormat = FileFormatType.Excel97To2003;
                }
                else if ((tag & 0xFFFFFFFF) == 0x04034b50)
                {
                    // This signature marks a zip package; ReadZipFile later finds the actual type.
                    loadFormat = FileFormatType.Xlsx;
                }
                else if ((tag & 0xFFFFFFFF) == (0x46445025))
                {
                    loadFormat = FileFormatType.Pdf;
                }
                else if ((tag & 0xFFFFFFFF) == 0x46535449)
                {
                    loadFormat = FileFormatType.Chm;
                }
                else
                {
                    // The low 16 bits of the first eight bytes pick Excel 95, 4, 3 or 2; any other
                    // value falls back to the AZW3 probe.
                    switch (r0)
                    {
                        case 0x0809:
                            loadFormat = FileFormatType.Excel95;
                            return;

                        case 0x0409:
                            loadFormat = FileFormatType.Excel4;
                            break;

                        case 0x0209:
                            loadFormat = FileFormatType.Excel3;
                            break;

                        case 0x0009:
                            loadFormat = FileFormatType.Excel2;
                            break;

                        default:
                            if (FileFormatUtil.IsMobiBook(this.stream, br))
                            {
                                loadFormat = FileFormatType.Azw3;
                            }
                            break;
                    }
                }

                if (loadFormat != FileFormatType.Unknown)
			        return;

                // An explicit non-image LoadFormat is used only when no signature matched above.
                if (loadOptions.LoadFormat != LoadFormat.Auto && loadOptions.LoadFormat != LoadFormat.Image)
                {
                    loadFormat = LoadFormatToFileFormatTo(loadOptions.LoadFormat);
                    return;
                }
                // LoadFormat.Image probes only for images; Auto first asks GetTextFormat for a
                // text or markup type.
                if (loadOptions.LoadFormat == LoadFormat.Image)
                {
                    var imageType = ImageHelper.GetImageType(stream);
                    loadFormat = FileFormatUtil.ImageTypeToFileFormatFormat(imageType);
                }
                else
                {
                    var i = InternalHelper.GetTextFormat(stream, br, tag);
                    switch (i)
                    {
                        case 7: //DataFormat.JSON:
                            loadFormat = FileFormatType.Json;
                            break;

                        case 6: //DataFormat.SVG:
                            loadFormat = FileFormatType.Svg;
                            break;

                        case 5: //DataFormat.SpreadsheetML:
                            loadFormat = FileFormatType.SpreadsheetML;
                            break;

                        case 2: //DataFormat.HTML:
                            loadFormat = FileFormatType.Html;
                            break;

                        case 3: //DataFormat.MHTML:
                            loadFormat = FileFormatType.MHtml;
                            break;

                        case 8: //DataFormat.XHTML:
                            loadFormat = FileFormatType.XHtml;
                            break;

                        case 4: //DataFormat.FODS:
                            loadFormat = FileFormatType.Fods;
                            break;

                        case 1: //DataFormat.XML:
                            loadFormat = FileFormatType.Xml;
                            break;
                        // An unrecognized text result falls back to image detection, which can
                        // still leave the format Unknown.
                        default:
                            var imageType = ImageHelper.GetImageType(stream);
                            loadFormat = FileFormatUtil.ImageTypeToFileFormatFormat(imageType);
                            break;
                    }
                }

                // With a file name, the extension decides; an extension that maps to Excel 97–2003
                // throws, because the compound-file signature was not found.
                if (loadFormat == FileFormatType.Unknown)
				{
				    if (fileName != null)
				    {
				        var ext = Path.GetExtension(fileName);
				        loadFormat = FileFormatUtil.ExtensionToFileFormatFormat(ext, loadFormat);
				        switch (loadFormat)
				        {
				            case FileFormatType.Excel97To2003:
				                throw new CellsException(ExceptionType.FileFormat, "The file format and extension do not match.");
				        }
				    }
				    else
					{
                        // Without a file name, the data is sniffed for a separator: ',' gives CSV,
                        // a tab gives TSV, and ';' gives CSV with the separator stored for
                        // ReadCSV.
                        int sp = InternalHelper.GuessCSV(this.stream);
					    if (sp != -1)
					    {
					        switch (sp)
					        {
					            case ',': loadFormat = FileFormatType.Csv; break;
					            case '\t': loadFormat = FileFormatType.Tsv; break;
					            case ';':
					                _seperator = sp;
					                loadFormat = FileFormatType.Csv;
					                break;
					        }
					    }
					}
				}
			}
		}
		/// <summary>
		/// Decides between CSV and TSV from the first line only, counting commas in countSemi and
		/// tabs in countTab.
		/// </summary>
		internal static FileFormatType CheckTextFormat(Stream stream)
		{
			StreamReader reader=new StreamReader(stream);
			string lineStr=reader.ReadLine();
			int countSemi = 0;
            int countTab = 0;
			char[] charr=lineStr.ToCharArray();
			for(int i=0; i<charr.Length; i++)
			{
				switch(charr[i])
				{
					case ',':
                        countSemi++;
						break;
					case '\t':
                        countTab++;
						break;
					// A double quote skips to the next quote, so separators inside a quoted span
					// are not counted: a,"x<tab>y",b gives 2 commas and 0 tabs.
					case '"':
						i++;
						for(; i<charr.Length; i++)
						{
							if(charr[i]=='"')
							{
								break;
							}
						}
						break;
				}
			}
            if (countSemi == 0 && countTab == 0) return FileFormatType.Unknown;
            // A tie goes to CSV; a line with 1 comma and 2 tabs returns Tsv, and one with neither
            // returns Unknown.
            if (countSemi >= countTab) return FileFormatType.Csv;
            return FileFormatType.Tsv;
		}
		/// <summary>
		/// Maps an explicit LoadFormat to its FileFormatType one to one.
		/// </summary>
		internal static FileFormatType LoadFormatToFileFormatTo(LoadFormat format)
		{
			switch(format)
			{
				case LoadFormat.Csv: return FileFormatType.Csv;
				case LoadFormat.Tsv: return FileFormatType.Tsv;
				case LoadFormat.Excel97To2003: return FileFormatType.Excel97To2003;
				case LoadFormat.Xlsx: return FileFormatType.Xlsx;
				case LoadFormat.Xlsb: return FileFormatType.Xlsb;
				case LoadFormat.SpreadsheetML: return FileFormatType.SpreadsheetML;
				case LoadFormat.Xml: return FileFormatType.Xml;
				case LoadFormat.Html: return FileFormatType.Html;
				case LoadFormat.MHtml: return FileFormatType.MHtml;
				case LoadFormat.Ots: return FileFormatType.Ots;
				case LoadFormat.Ods: return FileFormatType.Ods;
				case LoadFormat.Fods: return FileFormatType.Fods;
				case LoadFormat.Sxc: return FileFormatType.Sxc;
				case LoadFormat.Json: return FileFormatType.Json;
                case LoadFormat.Epub: return FileFormatType.Epub;
			    case LoadFormat.Azw3: return FileFormatType.Azw3;
                case LoadFormat.Chm: return FileFormatType.Chm;
                case LoadFormat.Dif: return FileFormatType.Dif;
                case LoadFormat.Dbf: return FileFormatType.Dbf;
			}
			// Any LoadFormat not listed, including Auto and Image, maps to Unknown.
			return FileFormatType.Unknown;
		}
		/// <summary>
		/// Returns the type unchanged when it is in the listed set and Unknown otherwise; for
		/// example Xltm is kept but Xlsm maps to Unknown.
		/// </summary>
		internal static FileFormatType ToSupportedFormat(FileFormatType type)
		{
			switch(type)
			{
				case FileFormatType.Excel97To2003:
				case FileFormatType.Csv:
				case FileFormatType.Html:
				case FileFormatType.Pdf:
				case FileFormatType.Xlsx:
				case FileFormatType.Xlsb:
				case FileFormatType.MHtml:
				case FileFormatType.SpreadsheetML:
				case FileFormatType.Xml:
				case FileFormatType.Ods:
				case FileFormatType.Ots:
				case FileFormatType.Xltm:
				case FileFormatType.Xltx:
				case FileFormatType.Tsv:
					break;
				default:
					return FileFormatType.Unknown;
			}
			return type;
		}
	}
}
