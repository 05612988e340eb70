/*
 * Converts a spreadsheet by loading it twice: once into an in-memory template workbook, then again
 * on a reader thread whose handler copies each row and cell into a bounded circular cache. A saver
 * thread writes the template workbook at the same time and consults that cache through a data
 * provider. Process checks the load and save formats, copies the options and wraps the caller's
 * handlers; Convert then installs the reader filter, starts both threads and polls until both end.
 * The threads coordinate only through shared flags on the converter and on the caches, waiting
 * with sleeps that double from 16 up to 256 milliseconds.
 */
using System;
using System.IO;
using System.Threading;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Collections;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells
{
	/// <summary>
	///  This CLASS is intended to be used as a light version WorkbookConverter, 
	///  which could reduce the memory used while processing large-size files.
	/// </summary>
	public class LightCellsDocumentConverter
	{
		/// <summary>
		/// A compile-time constant, so Trace prints nothing unless this is set to true.
		/// </summary>
		private const bool TRACE = false;


		/// <summary>
		/// Number of row slots in the CachedRows ring built by Convert; the reader waits once this
		/// many rows are pending.
		/// </summary>
		private int mRowBufferSize = 16;
		/// <summary>
		/// Number of cell slots per cached row; CacheCell waits once a row holds this many
		/// unconsumed cells.
		/// </summary>
		private int mCellBufferSize = 32;
		// variables
		private LightCellsDocumentConverter.CachedRows mCache;
		/// <summary>
		/// Marks which sheets of the preprocessed workbook came from the template; null makes
		/// SaveDataProvider.StartSheet treat every sheet as a template sheet.
		/// </summary>
		private BoolArray mExistInTemplate;
		/// <summary>
		/// Set by Interrupt and cleared by Convert; the wait loops stop on it or on the cache's own
		/// interrupt flag.
		/// </summary>
		private bool mInterrupted;
		/// <summary>
		/// Written by the save side at each template sheet start and read by ReadHandler.StartSheet
		/// to decide whether the reader goes on with that sheet.
		/// </summary>
		private bool mProcessSheet;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Workbook mWb;
		/// <summary>
		/// Handshake flag: the saver sets it on reaching a template sheet or when saving ends, and
		/// the reader clears it once it has started that sheet.
		/// </summary>
		internal bool mSheetReady;
		/// <summary>
		/// Stays -1 until SaveDataProvider.NextRow reads a workbook row, and returns to -1 when the
		/// workbook's rows run out.
		/// </summary>
		private int mNextExistingRow = -1;
		private int mNextExistingCol = -1;

		/// <summary>
		///  This method was intended to be used for processing the virgin input
		///  workbook and to return an adjusted workbook that the converter could
		///  process correctly.
		/// </summary>
		/// <param name="wb">The input workbook.</param>
		protected virtual void Preprocess(Workbook wb)
		{
		}

		/// <summary>
		///  Returns the next row that exists in template file.
		///  Note: the value will be available for user only after the first row was processed.
		/// </summary>
		public int NextExistingRow
		{
			// Written by the save thread, so it follows the row most recently read from the loaded
			// workbook.
			get { return mNextExistingRow; }
		}

		/// <summary>
		///  Returns the next column that exists in template file.
		///  Note: the value will be available for user only after the first cell was processed.
		/// </summary>
		public int NextExistingColumn
		{
			// Convert resets it to -1 at the start of each run.
			get { return mNextExistingCol; }
		}

		/// <summary>
		///  Interrupt the current conversion process. It could be used to implement
		///  the functionality,for example, the control of progress bar.
		/// </summary>
		public void Interrupt()
		{
			// The flag is set first so the polling loops see it; the cache is then told as well,
			// so waits inside CachedRows and each CachedRow end too.
			mInterrupted = true;
			// mCache is null until the first Convert has run.
			if (mCache != null)
			{
				mCache.Interrupt();
			}
		}

		/// <summary>
		///  Converts the input file into a specified output file by using a light cells solution.
		///  The load format is detected from the input file, the save format from the extension
		///  of the output file.
		/// </summary>
		/// <param name="loadFile">The input excel file.</param>
		/// <param name="saveFile">The output file.</param>
		/// <returns>
		///  Whether the conversion has been done.
		/// </returns>
		public bool Process(string loadFile, string saveFile)
		{
			// With null options, the load format comes from detecting the file and the save format
			// from the output extension.
			return Process(loadFile, null, saveFile, null);
		}

		/// <summary>
		///  Converts the input file into a specified output file by using a light cells solution.
		/// </summary>
		/// <param name="loadFile">The input file.</param>
		/// <param name="loadOptions">The options for loading.</param>
		/// <param name="saveFile">The output file.</param>
		/// <param name="saveOptions">The options for saving.</param>
		/// <returns>
		///  Whether the specified load-save pair is supported by light cells solution.
        /// </returns>
		public bool Process(string loadFile, LoadOptions loadOptions, string saveFile, SaveOptions saveOptions)
		{
			// Auto here means the save format is still to be chosen below, from the load format or
			// the output path.
			SaveFormat sf = saveOptions == null ? SaveFormat.Auto : saveOptions.SaveFormat;
			if (loadOptions == null || loadOptions.LoadFormat == LoadFormat.Auto)
			{
				// The password is passed to detection only when one is given.
				FileFormatType fft = loadOptions == null || string.IsNullOrEmpty(loadOptions.Password)
					? FileFormatUtil.DetectFileFormat(loadFile).FileFormatType
					: FileFormatUtil.DetectFileFormat(loadFile, loadOptions.Password).FileFormatType;
				// Returns false before anything is loaded when the detected type is not one of the
				// types SupportLightCellsLoadFf accepts.
				if (!SupportLightCellsLoadFf(fft))
				{
					return false;
				}
				else if (sf == SaveFormat.Auto)
				{
					// The output extension selects the format, with the detected input type passed
					// as the default for that mapping.
					sf = FileFormatUtil.FileFormatToSaveFormat(FileFormatUtil.ExtensionToFileFormatFormat(Path.GetExtension(saveFile), fft));
				}
			}
			else
			{
				// An explicit load format passes only if it is Xlsx or Excel97To2003.
				if (!SupportLightCellsLoadLf(loadOptions.LoadFormat))
				{
					return false;
				}
				else if (sf == SaveFormat.Auto)
				{
					// An unrecognised extension makes the save format follow the load format
					// instead.
					FileFormatType fft = FileFormatUtil.ExtensionToFileFormatFormat(Path.GetExtension(saveFile), FileFormatType.Unknown);
					sf = FileFormatType.Unknown == fft
						? FileFormatUtil.LoadFormatToSaveFormat(loadOptions.LoadFormat)
						: FileFormatUtil.FileFormatToSaveFormat(fft);
				}
			}

			// Whether it was given or chosen, the save format must be one of the six formats that
			// SupportLightCellsSave accepts.
			if (!SupportLightCellsSave(sf))
			{
				return false;
			}
			else
			{
				// build handler
				loadOptions = loadOptions == null ? new LoadOptions() : (LoadOptions)loadOptions.GetCopy();
				// The handler is set on the result of GetCopy; KeepSpecialHandler reports true for
				// array, shared and table formula cells, plus any cell the user's handler keeps,
				// during this template load.
				loadOptions.LightCellsDataHandler = new KeepSpecialHandler(loadOptions.LightCellsDataHandler);

				// load workbook
				this.mWb = new Workbook(loadFile, loadOptions);

				// save options
				saveOptions = saveOptions == null ? new SaveOptions() : (SaveOptions)saveOptions.GetCopy();
				// SetSaveFormat is called only when the chosen format differs from the one the
				// options already hold.
				if (sf != saveOptions.SaveFormat)
				{
					saveOptions.SetSaveFormat(sf);
				}

				// convert
				Convert(new ReadThreadPath(this, loadFile, loadOptions), new SaveThreadPath(this, saveFile, saveOptions));
				// True means only that the formats were accepted and Convert returned.
				return true;
			}
		}

		/// <summary>
		///  Converts the input stream into a specified output stream by using a light cells solution.
		/// </summary>
		/// <param name="loadStream">The input stream.Must be seekable.</param>
		/// <param name="loadOptions">The options for loading.</param>
		/// <param name="saveStream">The output stream.</param>
		/// <param name="saveOptions">The options for saving.</param>
		/// <returns>
		///  Whether the specified load-save pair is supported by light cells solution.
		/// </returns>
		public bool Process(Stream loadStream, LoadOptions loadOptions, Stream saveStream, SaveOptions saveOptions)
		{
			// Same flow as the path overload, except that with no output path an Auto save format
			// follows the input type.
			SaveFormat sf = saveOptions == null ? SaveFormat.Auto : saveOptions.SaveFormat;
			if (loadOptions == null || loadOptions.LoadFormat== LoadFormat.Auto)
			{
				FileFormatType fft = loadOptions == null || string.IsNullOrEmpty(loadOptions.Password) 
					? FileFormatUtil.DetectFileFormat(loadStream).FileFormatType
					: FileFormatUtil.DetectFileFormat(loadStream, loadOptions.Password).FileFormatType;
				if (!SupportLightCellsLoadFf(fft))
				{
					return false;
				}
				else if (sf == SaveFormat.Auto)
				{
					// With no file name to go on, the save format mirrors the detected input type.
					sf = FileFormatUtil.FileFormatToSaveFormat(fft);
				}
			}
			else
			{
				if (!SupportLightCellsLoadLf(loadOptions.LoadFormat))
				{
					return false;
				}
				else if (sf == SaveFormat.Auto)
				{
					sf = FileFormatUtil.LoadFormatToSaveFormat(loadOptions.LoadFormat);
				}
			}

			if (!SupportLightCellsSave(sf))
			{
				return false;
			}
			else
			{
				// build handler
				loadOptions = loadOptions == null ? new LoadOptions() : (LoadOptions)loadOptions.GetCopy();
				loadOptions.LightCellsDataHandler = new KeepSpecialHandler(loadOptions.LightCellsDataHandler);

				// load workbook
				long pos = loadStream.Position;
				this.mWb = new Workbook(loadStream, loadOptions);
				// The stream is read a second time by ReadThreadStream, so its position is
				// restored after the template load; this is why it must be seekable.
				loadStream.Position = pos;

				// save options
				saveOptions = saveOptions == null ? new SaveOptions() : (SaveOptions)saveOptions.GetCopy();
				if (sf != saveOptions.SaveFormat)
				{
					saveOptions.SetSaveFormat(sf);
				}

				// convert
				Convert(new ReadThreadStream(this, loadStream, loadOptions), new SaveThreadStream(this, saveStream, saveOptions));
				return true;
			}
		}

		// internal utils
		private bool SupportLightCellsLoadFf(FileFormatType fft)
		{
			// Eight detected file types are accepted for reading.
			switch (fft)
			{
				case FileFormatType.Excel97To2003:
				case FileFormatType.Xlsx:
				case FileFormatType.Xlsm:
				case FileFormatType.Xltx:
				case FileFormatType.Xltm:
				case FileFormatType.Xlam:
				case FileFormatType.Excel95:
				case FileFormatType.Xlt:
					return true;
			}
			return false;
		}
		private bool SupportLightCellsLoadLf(LoadFormat sf)
		{
			// An explicitly given load format is accepted for only two formats.
			return sf == LoadFormat.Xlsx || sf == LoadFormat.Excel97To2003;
		}
		private bool SupportLightCellsSave(SaveFormat sf)
		{
			switch (sf)
			{
				case SaveFormat.Excel97To2003:
				case SaveFormat.Xlsx:
				case SaveFormat.Xlsm:
				case SaveFormat.Xltx:
				case SaveFormat.Xltm:
				case SaveFormat.Xlam:
					return true;
			}
			return false;
		}
		private bool SupportLightCells(string ext)
		{
			// Matches lower-case extensions given without a dot: xls, xlt, xlsx, xlsm, xltx, xltm
			// and xlam; for example "xlsb" fails on its last letter, and ".xls" fails because
			// index 0 must be 'x'.
			if (ext.Length == 3)
			{
				return ext[0] == 'x' && ext[1] == 'l' && (ext[2] == 's' || ext[2] == 't');
			}
			else if (ext.Length == 4)
			{
				if (ext[0] == 'x' && ext[1] == 'l')
				{
					char c = ext[2];
					if (c == 's' || c == 't')
					{
						return ext[3] == 'x' || ext[3] == 'm';
					}
					else if (c == 'a')
					{
						return ext[3] == 'm';
					}
				}
			}
			return false;
		}

		private void Convert(ReadThread rt, SaveThread st)
		{
			// reset
			mInterrupted = false;
			// Shared state is reset so the same converter can run Process again.
			mProcessSheet = false;
			mSheetReady = false;
			mNextExistingRow = -1;
			mNextExistingCol = -1;
			// This must run before the threads start because it installs the sheet-order load
			// filter in rt.mOpts, which the reader's second load uses.
			Preprocess(mWb, rt.mOpts);

			// build threads
			Thread readThread = PalThreadUtil.BuildThread(rt);
			Thread saveThread = PalThreadUtil.BuildThread(st);
			rt.mOpts.m_KeepUnparsedData = false;
			// Each run gets a new cache, 16 rows by 32 cells with the default sizes.
			mCache = new CachedRows(mRowBufferSize, mCellBufferSize);
			// ReadHandler replaces the KeepSpecialHandler set in Process, so the user's handler is
			// not called during this second load.
			rt.mOpts.LightCellsDataHandler = new ReadHandler(this);
			// The user's provider, if there is one, is wrapped so that its rows are merged with
			// the workbook's rows.
			st.mOpts.InnerLightCellsDataProvider = new SaveDataProvider(this, st.mOpts.InnerLightCellsDataProvider);

			// run
			readThread.Start();
			saveThread.Start();
			try
			{
				// Returns once both threads have ended, checking once per second.
				while (readThread.IsAlive || saveThread.IsAlive)
				{
					// Polls rather than joining, so Convert returns up to about a second after
					// both threads end.
					Thread.Sleep(1000);
					Trace("Check lock...");
				}
			}
			catch (Exception)
			{
				// Any exception during the wait, such as a thread interruption, is rethrown as a
				// CellsException of type Interrupted.
				throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for imported data");
			}
		}

		/// <summary>
		/// Matches the sheets left after the virtual Preprocess, by reference, against the
		/// template's original sheets. While sheets match in place only count grows; at the first
		/// displaced sheet, order is created with the identity prefix. For example, template A,B,C
		/// reordered to C,A,B gives order [2,0,1], and removing B from A,B,C gives [0,2] after
		/// trimming.
		/// </summary>
		private void Preprocess(Workbook wb, LoadOptions loadOptions)
		{
			// remember the sheets of the template
			Worksheet[] templateSheets = new Worksheet[wb.Worksheets.Count];
			for (int i = 0; i < templateSheets.Length; i++)
			{
				templateSheets[i] = wb.Worksheets[i];
			}
			Preprocess(wb);

			// find out the loading order of the template sheets
			mExistInTemplate = null;
			int[] order = null;
			int count = 0;
			foreach (Worksheet sheet in wb.Worksheets)
			{
				if (order != null)
				{
					int index = sheet.Index;
					// Fast path: a sheet usually sits at its own index; otherwise the whole
					// template list is searched.
					if (index >= templateSheets.Length || !object.ReferenceEquals(templateSheets[index], sheet))
					{
						index = IndexOfSheet(templateSheets, sheet, 0);
					}
					if (index > -1)
					{
						order[count++] = index;
						if (mExistInTemplate != null)
						{
							mExistInTemplate[sheet.Index] = true;
						}
					}
					else if (mExistInTemplate == null)
					{
						mExistInTemplate = BoolArray.CreateBoolArray(wb.Worksheets.Count);
						// The sheets before this one all matched, so the fill marks them as
						// template sheets.
						mExistInTemplate.Fill(0, sheet.Index, true);
					}
				}
				else if (!object.ReferenceEquals(templateSheets[count], sheet))
				{
					// The search starts after count because the first count template sheets are
					// already matched in place.
					int index = IndexOfSheet(templateSheets, sheet, count + 1);
					if (index > -1)
					{
						order = new int[templateSheets.Length];
						for (int i = 0; i < count; i++)
						{
							order[i] = i;
						}
						order[count++] = index;
						if (mExistInTemplate != null)
						{
							mExistInTemplate[sheet.Index] = true;
						}
					}
					else if (mExistInTemplate == null)
					{
						mExistInTemplate = BoolArray.CreateBoolArray(wb.Worksheets.Count);
						mExistInTemplate.Fill(0, sheet.Index, true);
					}
				}
				else
				{
					count++;
					if (mExistInTemplate != null)
					{
						mExistInTemplate[sheet.Index] = true;
					}
				}
				// Stops once every template sheet is located; sheets after that point are not
				// marked.
				if (count == templateSheets.Length)
				{
					if (mExistInTemplate == null)
					{
						mExistInTemplate = BoolArray.CreateBoolArray(wb.Worksheets.Count);
						mExistInTemplate.Fill(0, sheet.Index + 1, true);
					}
					break;
				}
			}

			// set the filter for loading
			if (order != null)
			{
				// Template sheets removed by Preprocess leave count short of the array length, so
				// order is trimmed to count entries.
				if (count < order.Length)
				{
					int[] trimmed = new int[count];
					Array.Copy(order, 0, trimmed, 0, count);
					order = trimmed;
				}
				loadOptions.LoadFilter = new LoadFilterSheetsOrder(loadOptions.LoadFilter, order);
			}
			else
			{
				// When the order is unchanged, a plain filter with fixed options is used instead.
				loadOptions.LoadFilter = new LoadFilter((LoadDataFilterOptions)0x500003F);
			}
		}

		/// <summary>
		/// Searches by reference from start and returns -1 when the sheet is not found.
		/// </summary>
		private static int IndexOfSheet(Worksheet[] sheets, Worksheet sheet, int start)
		{
			for (int i = start; i < sheets.Length; i++)
			{
				if (object.ReferenceEquals(sheets[i], sheet))
				{
					return i;
				}
			}
			return -1;
		}

		private static void Trace(string msg)
		{
			if (TRACE)
			{
				Console.WriteLine(msg);
			}
		}


		/// <summary>
		/// Base of the second load pass; mOpts carries the ReadHandler and the sheet filter
		/// installed by Convert.
		/// </summary>
		private abstract class ReadThread : Runnable
		{
			internal readonly LightCellsDocumentConverter mConverter;
			internal readonly LoadOptions mOpts;

			public abstract void Run();

			protected ReadThread(LightCellsDocumentConverter converter, LoadOptions opts)
			{
				mConverter = converter;
				mOpts = opts;
			}
		}
		private class ReadThreadPath : ReadThread
		{
			private readonly string mPath;
			internal ReadThreadPath(LightCellsDocumentConverter converter, string path, LoadOptions opts)
				: base(converter, opts)
			{
				mPath = path;
			}
			[Aspose.Cells.Internal.Porting.JavaThrows(false)]
			public override void Run()
			{
				try
				{
					// The resulting workbook is discarded; this load only drives the ReadHandler
					// callbacks.
					new Workbook(mPath, mOpts);
					// Tells the save side that no more rows will arrive.
					mConverter.mCache.mPushFinished = true;
				}
				catch (CellsException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					// Other exceptions are wrapped as an IO-type CellsException.
					throw new CellsException(ExceptionType.IO, "Error while converting", e);
				}
			}
		}
		/// <summary>
		/// Reads from the same stream as the template load, whose position Process has restored.
		/// </summary>
		private class ReadThreadStream : ReadThread
		{
			private readonly Stream mStream;
			internal ReadThreadStream(LightCellsDocumentConverter converter, Stream stream, LoadOptions opts)
				: base(converter, opts)
			{
				mStream = stream;
			}
			[Aspose.Cells.Internal.Porting.JavaThrows(false)]
			public override void Run()
			{
				try
				{
					new Workbook(mStream, mOpts);
					mConverter.mCache.mPushFinished = true;
				}
				catch (CellsException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new CellsException(ExceptionType.IO, "Error while converting", e);
				}
			}
		}
		private abstract class SaveThread : Runnable
		{
			internal readonly LightCellsDocumentConverter mConverter;
			internal readonly SaveOptions mOpts;

			public abstract void Run();

			protected SaveThread(LightCellsDocumentConverter converter, SaveOptions opts)
			{
				mConverter = converter;
				mOpts = opts;
			}
		}
		private class SaveThreadPath : SaveThread
		{
			private readonly string mPath;
			internal SaveThreadPath(LightCellsDocumentConverter converter, string path, SaveOptions opts)
				: base(converter, opts)
			{
				mPath = path;
			}
			[Aspose.Cells.Internal.Porting.JavaThrows(false)]
			public override void Run()
			{
				try
				{
					// Saving the template workbook drives SaveDataProvider, installed through
					// InnerLightCellsDataProvider.
					mConverter.mWb.Save(mPath, mOpts);
					mConverter.mProcessSheet = false;
					// Releases a reader still waiting in ReadHandler.StartSheet; mProcessSheet
					// false makes it skip the sheet.
					mConverter.mSheetReady = true;
				}
				catch (CellsException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new CellsException(ExceptionType.IO, "Error while converting", e);
				}
			}
		}
		private class SaveThreadStream : SaveThread
		{
			private readonly Stream mStream;
			internal SaveThreadStream(LightCellsDocumentConverter converter, Stream stream, SaveOptions opts)
				: base(converter, opts)
			{
				mStream = stream;
			}
			[Aspose.Cells.Internal.Porting.JavaThrows(false)]
			public override void Run()
			{
				try
				{
					// Same ending as the path variant: releases the reader and tells it to skip.
					mConverter.mWb.Save(mStream, mOpts);
					mConverter.mProcessSheet = false;
					mConverter.mSheetReady = true;
				}
				catch (CellsException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new CellsException(ExceptionType.IO, "Error while converting", e);
				}
			}
		}
		/// <summary>
		/// Runs on the reader thread. Each sheet start waits for the saver to reach the matching
		/// sheet, and rows and cells are then copied into the converter's cache.
		/// </summary>
		private class ReadHandler : LightCellsDataHandler
		{
			private readonly LightCellsDocumentConverter mConverter;
			private CachedRow mCurrentRow;
			private readonly RowProperties mRowPropBuffer = new RowProperties();
			internal ReadHandler(LightCellsDocumentConverter converter)
			{
				mConverter = converter;
			}
			public bool StartSheet(Worksheet sheet)
			{
				// in the case of interruption
				if (mConverter.mCache.mInterrupted)
				{
					// The saver interrupted the cache because it moved on, so the pushes are
					// marked finished and the flag is cleared for the next sheet.
					mConverter.mCache.mPushFinished = true;
					mCurrentRow.mPushFinished = true;
					mConverter.mCache.mInterrupted = false;
				}

				// in the case of saving larger sheet
				if (!mConverter.mSheetReady)
				{
					// safe
					if (!mConverter.mCache.mPushFinished)
					{
						// The saver has not reached this sheet yet; closing the cache lets it
						// finish the previous sheet before the reader waits.
						mConverter.mCache.mPushFinished = true;
						mCurrentRow.mPushFinished = true;
					}
					// sleep
					try
					{
						// Backoff: 16 ms, then 32, 64, 128, 256, and 256 from then on, until the
						// saver sets mSheetReady or Interrupt is called.
						int sleepTime = 16;
						Thread.Sleep(sleepTime);
						while (!mConverter.mInterrupted && !mConverter.mSheetReady)
						{
							if (sleepTime < 256) sleepTime <<= 1;
							Thread.Sleep(sleepTime);
						}
					}
					catch (Exception)
					{
						throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for saving");
					}
					if (mConverter.mInterrupted){ return false; }
				}
				// reset
				mConverter.mSheetReady = false;
				mConverter.mCache.mEmpty = true;
				mConverter.mCache.mPushFinished = false;
				// The sheet is read only if the saver's StartSheet set mProcessSheet.
				return !mConverter.mInterrupted && mConverter.mProcessSheet;
			}
			public bool StartRow(int rowIndex)
			{
				return !mConverter.mInterrupted && !mConverter.mCache.mInterrupted;
			}
			public bool ProcessRow(Row row)
			{
				if (mConverter.mInterrupted || mConverter.mCache.mInterrupted)
				{
					return false;
				}
				else
				{
					// save row data
					RowProperties rp = row.RowData.ToRowProperties(mRowPropBuffer, 15);
					mConverter.mCache.CacheRow(rp);
					// The slot just written is the one before mNext, wrapping round; with 16 slots
					// and mNext at 0 it is slot 15.
					mCurrentRow = mConverter.mCache.mRows[mConverter.mCache.mNext == 0 ? mConverter.mCache.mRows.Length - 1 : mConverter.mCache.mNext - 1];
					// Returns false once the saver has set mSheetReady.
					return !mConverter.mInterrupted && !mConverter.mSheetReady;
				}
			}
			public bool StartCell(int column)
			{
				return !mConverter.mInterrupted && !mConverter.mCache.mInterrupted && !mCurrentRow.mInterrupted;
			}
			public bool ProcessCell(Cell cell)
			{
				if (mConverter.mInterrupted || mConverter.mCache.mInterrupted || mCurrentRow.mInterrupted)
				{
					return false;
				}
				else
				{
					// save cell data
					mCurrentRow.CacheCell(cell.CellData);
					return false;
				}
			}
		}
		/// <summary>
		/// Runs on the saver thread as the save's data provider. At each sheet start it does the
		/// handshake with ReadHandler. For sheets outside the template it merges the workbook's row
		/// indexes with the user provider's indexes in ascending order.
		/// </summary>
		private class SaveDataProvider : LightCellsDataProvider
		{
			private readonly LightCellsDocumentConverter mConverter;
			private readonly bool mHasUserProvider;
			private readonly LightCellsDataProvider mUserProvider;
			private bool mExistInTemplate = false;
			private CachedRow mCurrentRow;

			private ICellsDataWrapper mCellsInWb; // Do not hold null value!
			private AbstractRow mRowDataInWb;
			private CellData mCellDataInWb;
			/// <summary>
			/// Set to -1 once the workbook's rows are exhausted.
			/// </summary>
			private int mRowIndexInWb;
			private int mColIndexInWb;

			/// <summary>
			/// Last row index returned; -1 after StartSheet means none has been returned yet.
			/// </summary>
			private int mRowIndexSave;
			private int mColIndexSave;
			private int mRowIndexUser;
			/// <summary>
			/// True while mRowIndexUser holds a row fetched from the user provider but not yet
			/// returned.
			/// </summary>
			private bool mUserRowPending;
			internal SaveDataProvider(LightCellsDocumentConverter converter, LightCellsDataProvider userProvider)
			{
				mConverter = converter;
				mUserProvider = userProvider;
				mHasUserProvider = userProvider!=null;
			}
			public bool StartSheet(int sheetIndex)
			{
				// if new sheet comes
				if (mExistInTemplate && !mConverter.mCache.mPushFinished)
				{
					// The reader is still pushing rows of the previous template sheet, so the
					// cache is interrupted and this thread waits until ReadHandler.StartSheet
					// marks pushing finished.
					mConverter.mCache.mInterrupted = true;
					// sleep
					try
					{
						int sleepTime = 16;
						Thread.Sleep(sleepTime);
						while (!mConverter.mInterrupted && !mConverter.mCache.mPushFinished)
						{
							if (sleepTime < 256) sleepTime <<= 1;
							Thread.Sleep(sleepTime);
						}
					}
					catch (Exception)
					{
						throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for reading");
					}
				}
				// if loading comes first
				mExistInTemplate = mConverter.mExistInTemplate == null || mConverter.mExistInTemplate[sheetIndex];
				// An interrupt, or a refusal by the user provider, skips the sheet; for a template
				// sheet the reader is still released and told not to read it.
				if (mConverter.mInterrupted || (mHasUserProvider && !mUserProvider.StartSheet(sheetIndex)))
				{
					if (mExistInTemplate)
					{
						mConverter.mProcessSheet = false;
						mConverter.mSheetReady = true;
					}
					return false;
				}
				else
				{
					if (mExistInTemplate)
					{
						// Releases the reader waiting in ReadHandler.StartSheet and tells it to
						// read this sheet.
						mConverter.mProcessSheet = true;
						mConverter.mSheetReady = true;
					}
					// Each sheet gets a fresh iterator over the workbook's rows.
					mCellsInWb = new CellsDataWrapperSheet(mConverter.mWb.Worksheets[sheetIndex]);
					mRowIndexSave = -1;
					mUserRowPending = false;
					return !mConverter.mInterrupted;
				}
			}
			public int NextRow()
			{
				if (mConverter.mInterrupted)
				{
					return -1;
				}
				// Non-template sheets, and template sheets whose cache is drained, take rows from
				// the workbook and the user provider.
				if (!mExistInTemplate || mConverter.mCache.mPopFinished)
				{
					// A new workbook row is fetched only when none has been returned yet or when
					// the last index returned was the workbook row; otherwise that workbook row is
					// still pending behind a user row.
					if (mRowIndexSave < 0 || mRowIndexSave == mRowIndexInWb)
					{
						mRowDataInWb = mCellsInWb.NextRow();
						if (mRowDataInWb == null)
						{
							mRowIndexInWb = -1;
							mConverter.mNextExistingRow = -1;
							if (mUserRowPending)
							{
								mUserRowPending = false;
								return mRowIndexUser;
							}
							// The workbook's rows are exhausted; a held-back user row goes first,
							// and the rest come straight from the user provider.
							return mHasUserProvider ? mUserProvider.NextRow() : -1;
						}
						mRowIndexInWb = mRowDataInWb.RowIndex;
						mConverter.mNextExistingRow = mRowIndexInWb;
					}
					else if (mRowIndexInWb < 0)
					{
						// The workbook's rows ran out earlier, so only the user provider supplies
						// indexes.
						return mUserProvider.NextRow();
					}
					if (!mHasUserProvider)
					{
						return mRowIndexInWb;
					}
					// merge the rows of the user with the rows in the workbook
					if (!mUserRowPending)
					{
						mRowIndexUser = mUserProvider.NextRow();
						mUserRowPending = true;
					}
					// The smaller index wins. With workbook row 3 and user row 5, 3 is returned
					// and 5 stays pending; the next call fetches workbook row 7 and returns 5.
					// With both at 4, the user row is returned, and because mRowIndexSave then
					// equals mRowIndexInWb, the next call moves past workbook row 4.
					if (mRowIndexUser < 0 || mRowIndexInWb < mRowIndexUser)
					{
						mRowIndexSave = mRowIndexInWb;
						return mRowIndexSave;
					}
					mUserRowPending = false;
					mRowIndexSave = mRowIndexUser;
					return mRowIndexSave;
				}
				else
				{
					int result;
					// At the first call of a sheet, the first workbook row is read and the first
					// cached row is awaited, unless the reader has already closed the cache.
					if (mRowIndexSave < 0)
					{
						// get the first cached row
						mRowDataInWb = mCellsInWb.NextRow();
						result = mRowDataInWb == null ? -1 : mRowDataInWb.RowIndex;
						mRowIndexInWb = result;
						if (mConverter.mCache.mEmpty)
						{
							if (mConverter.mCache.mPushFinished)
							{
								if (mConverter.mCache.mEmpty)
								{
									mConverter.mCache.mPopFinished = true;
									// in this case, just return result
								}
								else
								{
									mCurrentRow = mConverter.mCache.mRows[0];
									result = mCurrentRow.mProps.RowIndex;
								}
							}
							else
							{
								// sleep
								try
								{
									// Waits with the same backoff until a row is cached, pushing
									// ends or Interrupt is called.
									int sleepTime = 16;
									while (true)
									{
										Thread.Sleep(sleepTime);
										if (mConverter.mInterrupted){ return -1; }
										if (!mConverter.mCache.mEmpty)
										{
											mCurrentRow = mConverter.mCache.mRows[0];
											// result becomes the smaller of the workbook row and
											// the first cached row.
											result = System.Math.Min(result, mCurrentRow.mProps.RowIndex);
											break;
										}
										if (mConverter.mCache.mPushFinished)
										{
											mConverter.mCache.mPopFinished = true;
											// merely return result
											break;
										}
										if (sleepTime < 256) sleepTime <<= 1;
									}
								}
								catch (Exception)
								{
									throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for reading");
								}
							}
						}
						else
						{
							mCurrentRow = mConverter.mCache.mRows[0];
							result = mCurrentRow.mProps.RowIndex;
						}
					}
					else if (mRowIndexSave != mCurrentRow.mProps.RowIndex)
					{
						// deal with the next first cached row
						if (mRowIndexInWb > -1 && mRowIndexInWb < mCurrentRow.mProps.RowIndex)
						{
							// The workbook row is taken when it comes before the current cached
							// row.
							result = mRowIndexInWb;
						}
						else
						{
							result = mCurrentRow.mProps.RowIndex;
						}
					}

					// when the tip of rows changed, adjust mCellsInWb
					if (mConverter.mCache.mNext > 0)
					{
						// mFirst advances only when at least one more pushed row follows it.
						if (mConverter.mCache.mFirst + 1 < mConverter.mCache.mNext)
						{
							// NOT the first or last one in the cache
							mConverter.mCache.mFirst++;
							mCurrentRow = mConverter.mCache.mRows[mConverter.mCache.mFirst];
							result = mCurrentRow.mProps.RowIndex;
						}
					}
					return -1;
				}
			}
			public int NextCell()
			{
				if (mConverter.mInterrupted)
				{
					return -1;
				}
				return -1;
			}
			/// <summary>
			/// Passed straight on to the user provider, if there is one.
			/// </summary>
			public void StartRow(Row row)
			{
				if (mHasUserProvider)
				{
					mUserProvider.StartRow(row);
				}
			}
			public void StartCell(Cell cell)
			{
				if (mHasUserProvider)
				{
					mUserProvider.StartCell(cell);
				}
			}
			/// <summary>
			/// Strings are gathered when there is no user provider; otherwise the user provider
			/// decides.
			/// </summary>
			public bool IsGatherString()
			{
				return !mHasUserProvider || mUserProvider.IsGatherString();
			}
		}
		/// <summary>
		/// Wraps the user's handler for the template load. A cell is reported true when the user
		/// handler keeps it or when its formula belongs to an array, shared or table formula; every
		/// start callback is accepted when there is no user handler.
		/// </summary>
		private class KeepSpecialHandler : LightCellsDataHandler
		{
			private readonly bool mHasUserHandler;
			private readonly LightCellsDataHandler mUserHandler;
			private bool mXlsFormat;

			public KeepSpecialHandler()
			{
				mHasUserHandler = false;
				mUserHandler = null;
			}
			public KeepSpecialHandler(LightCellsDataHandler userHandler)
			{
				if (userHandler != null)
				{
					mHasUserHandler = true;
					mUserHandler = userHandler;
				}
				else
				{
					mHasUserHandler = false;
					mUserHandler = null;
				}
			}
			public LightCellsDataHandler UserHandler
			{
				get { return mUserHandler; }
			}
			public bool StartSheet(Worksheet sheet)
			{
				// The flag is the negation of Is2007Process and is passed to the shared and table
				// formula checks for this sheet's cells.
				mXlsFormat = !sheet.Workbook.Is2007Process;
				return !mHasUserHandler || mUserHandler.StartSheet(sheet);
			}
			public bool StartRow(int rowIndex)
			{
				return !mHasUserHandler || mUserHandler.StartRow(rowIndex);
			}
			public bool ProcessRow(Row row)
			{
				return !mHasUserHandler || mUserHandler.ProcessRow(row);
			}
			public bool StartCell(int column)
			{
				return !mHasUserHandler || mUserHandler.StartCell(column);
			}
			public bool ProcessCell(Cell cell)
			{
				if (mHasUserHandler && mUserHandler.ProcessCell(cell))
				{
					return true;
				}
				if (cell.IsFormula)
				{
					FormulaCell f = (FormulaCell)cell.CellData.Value;
					if (f.IsInArrayFormula || f.IsInSharedFormula(mXlsFormat) || f.IsInTableFormula(mXlsFormat))
					{
						return true;
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Ring-buffer indexes shared by the row ring and each row's cell ring. The pushed items
		/// run from mFirst up to just before mNext, and mNext equal to mFirst while not empty means
		/// full, so the producer waits. mPushFinished is set when the producer ends, mPopFinished
		/// when the consumer runs past the last item, and mInterrupted breaks the waits.
		/// </summary>
		private abstract class CircularCache
		{
			internal bool mEmpty = true;
			/// <summary>
			/// Starts true, so a cache that was never filled reads as finished; CacheRow and
			/// ReadHandler.StartSheet set it false when filling begins.
			/// </summary>
			internal bool mPushFinished = true;
			internal bool mPopFinished = true;
			internal bool mInterrupted = false;
			internal int mFirst;
			internal int mNext;
			protected CircularCache()
			{
			}
			/// <summary>
			/// Capacity and the ids let Pop(int) skip slots whose id, a row index or a column, is
			/// below a target.
			/// </summary>
			abstract internal int Capacity { get; }
			abstract internal int FirstId { get; }
			abstract internal int GetId(int index);
			/// <summary>
			/// Returns whether an item is available, waiting while nothing is pushed and the
			/// producer is still active; returns false if it is empty after pushing ends, or on
			/// interrupt.
			/// </summary>
			internal bool PopFirst()
			{
				if (mPushFinished)
				{
					return !mEmpty;
				} // pushFinished is false
				else if (!mEmpty)
				{
					return true;
				} // pushFinished is false && empty is true
				try
				{
					int sleepTime = 16;
					while (true)
					{
						// check interruption
						if (mInterrupted)
						{
							return false;
						} // sleep for some time or not
						Thread.Sleep(sleepTime); // check push finished or not
						if (mPushFinished)
						{
							return !mEmpty;
						}
						else if (!mEmpty)
						{
							return true;
						}
						// increse sleep time smartly
						if (sleepTime < 256)
							sleepTime <<= 1;
					}
				}
				catch (Exception)
				{
					throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for reading");
				}
			}
			/// <summary>
			/// Moves mFirst to the next item, waiting when mFirst is the last pushed slot and the
			/// producer may still push more.
			/// </summary>
			internal bool Pop()
			{
				int last = Capacity - 1;
				// First case: no further item has been pushed after mFirst.
				if (mFirst == mNext - 1)
				{
					if (mPushFinished)
					{
						// With pushing finished, stepping onto mNext means the ring is exhausted
						// and mPopFinished is set.
						mFirst++;
						if (mFirst == mNext)
						{
							mPopFinished = true;
							return false;
						}
						return true;
					} // pushFinished is false
					try
					{
						int nid = mFirst + 1;
						int sleepTime = 16;
						while (true)
						{
							// check interruption
							if (mInterrupted)
							{
								return false;
							}
							Thread.Sleep(sleepTime);
							if (mPushFinished)
							{
								if (nid == mNext)
								{
									mPopFinished = true;
									return false;
								}
								mFirst++;
								return true;
							}
							else if (nid != mNext)
							{
								mFirst++;
								return true;
							}
							// increse sleep time smartly
							if (sleepTime < 256)
								sleepTime <<= 1;
						}
					}
					catch (Exception)
					{
						throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for reading");
					}
				} // (first != next - 1)
				// Second case: mFirst is the last slot and the next item would land in slot 0.
				if (mNext == 0 && mFirst == last)
				{
					if (mPushFinished)
					{
						if (mNext == 0)
						{
							mPopFinished = true;
							return false;
						}
						mFirst = 0;
						return true;
					} // pushFinished is false
					try
					{
						int sleepTime = 16;
						while (true)
						{
							// check interruption
							if (mInterrupted)
							{
								return false;
							}
							Thread.Sleep(sleepTime);
							if (mPushFinished)
							{
								if (mNext == 0)
								{
									mPopFinished = true;
									return false;
								}
								mFirst = 0;
								return true;
							}
							else if (mNext != 0)
							{
								mFirst = 0;
								return true;
							}
							// increse sleep time smartly
							if (sleepTime < 256)
								sleepTime <<= 1;
						}
					}
					catch (Exception)
					{
						throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for reading");
					}
				} // (first != next - 1 && !(first == cachedRows.length - 1 && next == 0))
				// Otherwise an item follows, and mFirst wraps from the last slot to 0; with
				// capacity 16, mFirst 15 becomes 0.
				if (mFirst + 1 == Capacity)
				{
					mFirst = 0;
				}
				else
				{
					mFirst++;
				}
				return true;
			}
			/// <summary>
			/// Moves mFirst forward, past the current slot, to the first item whose id is at least
			/// id. With cached columns 2, 5, 9, mFirst on column 2 and id 6, it skips 5 and stops
			/// on 9. Returns false when the items run out after pushing ends, or on interrupt.
			/// </summary>
			internal bool Pop(int id)
			{
				int last = Capacity - 1;
				if (mPushFinished)
				{
					if (mFirst == last)
					{
						mFirst = 0;
					}
					else
					{
						mFirst++;
					}
					if (mFirst == mNext)
					{
						mPopFinished = true;
						return false;
					}
					else if (GetId(mFirst) >= id)
					{
						return true;
					}
					while (true)
					{
						if (mInterrupted)
						{
							return false;
						}
						if (mFirst == last)
						{
							mFirst = 0;
						}
						else
						{
							mFirst++;
						}
						if (mFirst == mNext)
						{
							mPopFinished = true;
							return false;
						}
						else if (GetId(mFirst) >= id)
						{
							return true;
						}
					}
				} // pushFinished is false
				// The producer is still active: the pushed items are scanned without waiting, then
				// the loop sleeps and rescans from where the scan stopped as new items arrive.
				int nfirst;
				if (mFirst == last)
				{
					nfirst = 0;
				}
				else
				{
					nfirst = mFirst + 1;
				}
				if (nfirst != mNext)
				{
					mFirst = nfirst;
					if (GetId(nfirst) >= id)
					{
						return true;
					}
					while (true)
					{
						if (mInterrupted)
						{
							return false;
						}
						if (nfirst == last)
						{
							nfirst = 0;
						}
						else
						{
							nfirst++;
						}
						if (nfirst == mNext)
						{
							break;
						}
						mFirst = nfirst;
						if (GetId(nfirst) >= id)
						{
							return true;
						}
					}
				}
				try
				{
					int sleepTime = 16;
					while (true)
					{
						if (mInterrupted)
						{
							return false;
						}
						Thread.Sleep(sleepTime);
						// Once pushing has finished, the remaining items are scanned a last time,
						// and running out sets mPopFinished.
						if (mPushFinished)
						{
							if (nfirst == mNext)
							{
								mPopFinished = true;
								return false;
							}
							else if (GetId(nfirst) >= id)
							{
								mFirst = nfirst;
								return true;
							}
							while (true)
							{
								if (nfirst == last)
								{
									nfirst = 0;
								}
								else
								{
									nfirst++;
								}
								if (nfirst == mNext)
								{
									mPopFinished = true;
									return false;
								}
								else if (GetId(nfirst) >= id)
								{
									mFirst = nfirst;
									return true;
								}
							}
						} // pushFinished is false
						if (nfirst != mNext)
						{
							mFirst = nfirst;
							if (GetId(nfirst) >= id)
							{
								return true;
							}
							while (true)
							{
								if (nfirst == last)
								{
									nfirst = 0;
								}
								else
								{
									nfirst++;
								}
								if (nfirst == mNext)
								{
									break;
								}
								mFirst = nfirst;
								if (GetId(nfirst) >= id)
								{
									return true;
								}
							}
						}
						if (sleepTime < 256)
							sleepTime <<= 1;
					}
				}
				catch (Exception)
				{
					throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for reading");
				}
			}
		}
		/// <summary>
		/// One cached row: its properties plus a ring of preallocated cell slots that are reused
		/// through Copy.
		/// </summary>
		private class CachedRow : CircularCache
		{
			internal RowProperties mProps;
			internal CellData[] mCells;
			internal CachedRow(int capacity)
			{
				mProps = new RowProperties();
				mCells = new CellData[capacity];
				for (int i = 0; i < mCells.Length; i++)
				{
					mCells[i] = new CellData();
				}
			}
			internal override int Capacity
			{
				get { return mCells.Length; }
			}
			internal override int FirstId
			{
				get { return mCells[mFirst].Column; }
			}
			/// <summary>
			/// Ids in a row's ring are column indexes.
			/// </summary>
			internal override int GetId(int index)
			{
				return mCells[index].Column;
			}
			/// <summary>
			/// The first cell resets the ring to slot 0; later cells wait while the ring is full
			/// and are then copied into slot mNext.
			/// </summary>
			internal void CacheCell(CellData cd)
			{
				if (mEmpty)
				{
					mCells[0].Copy(cd);
					mFirst = 0;
					mNext = 1;
					mEmpty = false;
				}
				else
				{
					if (mNext == mFirst)
					{
						// sleep
						try
						{
							int sleepTime = 16;
							Thread.Sleep(sleepTime);
							while (!mInterrupted && mNext == mFirst)
							{
								if (sleepTime < 256) sleepTime <<= 1;
								Thread.Sleep(sleepTime);
							}
						}
						catch (Exception)
						{
							throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for saving");
						}
					}
					// push the row
					mCells[mNext].Copy(cd);
					// mNext wraps to 0 only from the last slot when mFirst is not ahead of it;
					// with 32 slots, mFirst 5 and mNext 31, mNext becomes 0, and with mNext 3 and
					// mFirst 10 it becomes 4.
					if (mNext < mFirst || mNext + 1 < mCells.Length)
					{
						mNext++;
					}
					else
					{
						mNext = 0;
					}
				}
			}
		}
		/// <summary>
		/// The ring of rows; each slot holds a CachedRow with its own cell ring.
		/// </summary>
		private class CachedRows : CircularCache
		{
			internal CachedRow[] mRows;
			internal CachedRows(int rowCapacity, int cellCapacity) 
			{
				mRows = new CachedRow[rowCapacity];
				for (int i = 0; i < mRows.Length; i++)
				{
					mRows[i] = new CachedRow(cellCapacity);
				}
			}
			internal override int Capacity
			{
				get { return mRows.Length; }
			}
			internal override int FirstId
			{
				get { return mRows[mFirst].mProps.RowIndex; }
			}
			internal override int GetId(int index)
			{
				return mRows[index].mProps.RowIndex;
			}
			/// <summary>
			/// Flags the ring and every row, so waits in both CacheRow and CacheCell end.
			/// </summary>
			internal void Interrupt()
			{
				mInterrupted = true;
				for (int i = mRows.Length - 1; i > -1; i--)
			    {
					mRows[i].mInterrupted = true;
			    }
			}
			internal void CacheRow(RowProperties props)
			{
				// The first row of a sheet goes into slot 0, whose cell ring is emptied and
				// reopened.
				if (mEmpty)
				{
					CachedRow front = mRows[0];
					front.mEmpty = true;
					front.mPushFinished = false;
					front.mProps.Copy(props);
					mFirst = 0;
					mNext = 1;
					mEmpty = false;
				}
				else
				{
					// The previous row's cell ring is closed before a new row is pushed, so its
					// consumer stops waiting for more cells.
					mRows[mNext == 0 ? mRows.Length - 1 : mNext - 1].mPushFinished = true;
					if (mNext == mFirst)
					{
						// sleep
						try
						{
							int sleepTime = 16;
							Thread.Sleep(sleepTime);
							while (!mInterrupted && mNext == mFirst)
							{
								if (sleepTime < 256) sleepTime <<= 1;
								Thread.Sleep(sleepTime);
							}
						}
						catch (Exception)
						{
							throw new CellsException(ExceptionType.Interrupted, "Thread was interrupted while waiting for saving");
						}
					}
					// push the row
					mRows[mNext].mProps.Copy(props);
					// The reused slot's cell ring is cleared and reopened for this row.
					mRows[mNext].mEmpty = true;
					mRows[mNext].mPushFinished = false;
					if (mNext < mFirst || mNext + 1 < mRows.Length)
					{
						mNext++;
					}
					else
					{
						mNext = 0;
					}
				}
			}
		}

		/// <summary>
		/// This class is only for message transmission.
		/// It supplies the order in which the sheets are loaded.
		/// </summary>
		private class LoadFilterSheetsOrder : LoadFilter
		{
			/// <summary>
			/// The caller's filter, called at each sheet start before the options are masked.
			/// </summary>
			private readonly LoadFilter mUserFilter;
			private readonly int[] mSheets;
			internal LoadFilterSheetsOrder(LoadFilter userFilter, int[] sheets)
			{
				mUserFilter = userFilter;
				mSheets = sheets;
			}
			/// <summary>
			/// Template sheet indexes in the order they occur in the preprocessed workbook, for
			/// example [2,0,1].
			/// </summary>
			public override int[] SheetsInLoadingOrder
			{
				get { return mSheets; }
			}
			public override void StartSheet(Worksheet sheet)
			{
				mUserFilter.StartSheet(sheet);
				// The options left by the user's filter are intersected with the same fixed mask
				// used when the sheet order is unchanged.
				base.LoadDataFilterOptions &= (LoadDataFilterOptions)0x500003F;
			}
		}


		/// <summary>
		/// A new converter uses the default buffers of 16 rows and 32 cells per row.
		/// </summary>
		public LightCellsDocumentConverter()
		{
		}
	}
}
