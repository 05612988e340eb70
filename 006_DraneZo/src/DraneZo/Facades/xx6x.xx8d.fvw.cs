using System;
using DraneZo;
using DraneZo.Facades;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Facades
{
	/// <summary>
	/// This class is an example realization of the facade pattern that allows to recover from damage certain malformed PDF files.
	/// 
	/// The class has no dependency on PdfFileEditor and PdfFileInfo.
	/// 
	/// You need create an instance of PdfFileSanitization, bind the pdf, and make desirable actions with it.
	/// The example of usage:
	/// PdfFileSanitization fileRestorer = new PdfFileSanitization();
	/// fileRestorer.BindPdf("corruptedFile.pdf");
	/// fileRestorer.UseRebuildXrefAndTrailer = true; //by default it false;
	/// fileRestorer.Recover(); //repair the file.
	/// fileRestorer.Save("recoveredFile.pdf");
	/// fileRestorer.Close();
	/// </summary>
	public sealed class PdfFileSanitization: SaveableFacade, ILogRecovery
	{
		private Stream m_inputStream;
		private Stream m_workingStream;

		private bool f_useTrimTop;
		
		private bool f_useTrimBottom;
		
		private bool f_useRebuildXrefAndTrailer;

		/// <summary>
		/// Entries are only appended and never cleared, so one instance keeps collecting them
		/// across repeated Recover or step calls.
		/// </summary>
		private readonly List<string> f_log = new List<string>();

		/// <summary>
		/// This class is an example realization of the facade pattern that allows to recover from damage certain malformed PDF files.
		/// 
		/// You need create an instance of PdfFileSanitization, bind the pdf, and make desirable actions with it.
		/// The example of usage:
		/// PdfFileSanitization fileRestorer = new PdfFileSanitization();
		/// fileRestorer.BindPdf("corruptedFile.pdf");
		/// fileRestorer.UseRebuildXrefAndTrailer = true; //by default it false;
		/// fileRestorer.Recover(); //repair the file.
		/// fileRestorer.Save("recoveredFile.pdf");
		/// fileRestorer.Close();
		/// </summary>
		public PdfFileSanitization()
		{
			// Both trims are on and the rebuild is off until changed; Recover reads these flags
			// when it runs.
			UseTrimTop = true;
			UseTrimBottom = true;
			UseRebuildXrefAndTrailer = false;
		}
			
		/// <summary>
		/// Log of performed actions
		/// </summary>
		public List<string> Log
		{
			get
			{
				return f_log;
			}
		}
		
		/// <summary>
		/// Use TrimTop Action when recovering PDF file
		/// TrimTop removes anything before `%PDF-`
		/// Apply this method only if anything is located before it.
		/// </summary>
		public bool UseTrimTop
		{
			get
			{
				return f_useTrimTop;
			}
			set
			{
				f_useTrimTop = value;
			}
		}
		
		/// <summary>
		/// Use TrimBottom Action when recovering PDF file
		/// TrimBottom removes anything after the last `%%EOF`.
		/// Apply this method only if anything is located after it.
		/// </summary>
		public bool UseTrimBottom
		{
			get
			{
				return f_useTrimBottom;
			}
			set
			{
				f_useTrimBottom = value;
			}
		}
		
		/// <summary>
		/// Use RebuildXrefAndTrailer Action when recovering PDF file
		/// RebuildXrefAndTrailer parses the pdf from the bottom to the top and
		/// rebuilds xref and trailer sections of the pdf file.
		/// </summary>
		public bool UseRebuildXrefAndTrailer
		{
			get
			{
				return f_useRebuildXrefAndTrailer;
			}
			set
			{
				f_useRebuildXrefAndTrailer = value;
			}
		}
		
		/// <summary>
		/// Saves out pdf file and closes input pdf file which was open with BindPdf method
		/// </summary>
		/// <param name="outputFile">Output pdf file name</param>
		public override void Save(string outputFile)
		{
			// FileMode.Create overwrites an existing output file; the file is closed once the
			// bytes are written.
			using(var outputStream = new FileStream(outputFile, FileMode.Create))
				Save(outputStream);
		}
		
		/// <summary>
		/// Saves out pdf file and closes input pdf file which was open with BindPdf method
		/// </summary>
		/// <param name="outputStream">Output pdf file bytes stream</param>
		public override void Save(Stream outputStream)
		{
			// Writes whatever the last step produced; without Recover this is the unchanged copy
			// taken in BindPdf.
			StreamUtil.WriteAllBytes(m_workingStream, outputStream);
		}
		
		/// <summary>
		/// Binds input pdf file to PdfFileSanitization facade class instance
		/// </summary>
		/// <param name="inputFile">Input pdf file name</param>
		public override void BindPdf(string inputFile)
		{
			BindPdf(new MemoryStream(File.ReadAllBytes(inputFile)));
		}
		
		/// <summary>
		/// Binds input pdf byte stream to PdfFileSanitization facade class instance
		/// </summary>
		/// <param name="inputStream">Input pdf byte stream</param>
		public override void BindPdf(Stream inputStream)
		{
			m_inputStream = inputStream;

			if(m_inputStream.CanSeek)
				m_inputStream.Position = 0;
			else
			{
				// Buffered once, so Recover can read the input again.
				var buffered = new MemoryStream();
				inputStream.CopyTo(buffered);
				buffered.Position = 0;
				m_inputStream = buffered;
			}

			m_workingStream = StreamUtil.ReadAllBytes(m_inputStream);
		}
		
		/// <summary>
		/// Runs all additional general actions to repair the given PDF file
		/// (If was set via corresponding Use* properties)
		/// </summary>
		public void Recover()
		{
			// For a seekable input every Recover starts again from the bound bytes, so earlier
			// Recover or step calls are discarded and repeated calls never trim twice.
			if(m_inputStream.CanSeek)
				m_inputStream.Position = 0;
			
			m_workingStream = StreamUtil.ReadAllBytes(m_inputStream);
			
			// Order matters: TrimBottom and the rebuild each search the output of the step before,
			// so the rebuild only sees the trimmed bytes.
			if(UseTrimTop)
				TrimTop();
			if(UseTrimBottom)
				TrimBottom();
			if(UseRebuildXrefAndTrailer)
				RebuildXrefAndTrailer();
		}
		
		/// <summary>
		/// TrimTop removes anything before `%PDF-`
		/// Apply this method only if anything is located before it.
		/// </summary>
		public void TrimTop()
		{
			assertStream(m_workingStream);
			var bytes = StreamUtil.ReadFully(m_workingStream);
			// The text "%PDF-" of any version is matched; when it is absent the working stream is
			// left as it was and only a log entry is added.
			int index = IndexOf(bytes, "%PDF-");
			if(index >= 0)
			{
				Log.Add("TrimTop applied.");
				// The new stream wraps the same array from the header on; a header at offset 12 in
				// 1000 bytes keeps 988 bytes.
				m_workingStream = new MemoryStream(bytes, index, bytes.Length-index);
			}
			else
				Log.Add("TrimTop applied but no '%PDF-' value founded.");
		}
		
		/// <summary>
		/// TrimBottom, which removes anything after the last `%%EOF`.
		/// Apply this method only if anything is located after it.
		/// </summary>
		public void TrimBottom()
		{
			assertStream(m_workingStream);
			var bytes = StreamUtil.ReadFully(m_workingStream);
			// The last occurrence is taken, so earlier end markers inside the file are kept.
			int index = LastIndexOf(bytes, "%%EOF");
			if(index >= 0)
			{
				Log.Add("TrimBottom applied.");
				// 5 is the length of "%%EOF", so the marker itself stays; a marker at offset 995
				// keeps bytes 0 to 999, 1000 in all.
				m_workingStream = new MemoryStream(bytes, 0, index+5);
			}
			else
				Log.Add("TrimBottom applied but no '%%EOF' value founded.");
		}
		
		/// <summary>
		/// RebuildXrefAndTrailer parses the pdf from the bottom to the top and
		/// rebuilds xref and trailer sections of the pdf file.
		/// Apply this method only if your pdf has truncated, or incorrectly
		/// calculated xref and trailer sections.
		/// </summary>
		public void RebuildXrefAndTrailer()
		{
			Log.Add("RebuildXrefAndTrailer applied");
			assertStream(m_workingStream);
			var ms = new MemoryStream();
			// The rebuilder writes into a fresh memory stream, which then replaces the working
			// stream.
			PdfRebuilder.Recover(m_workingStream, ms);
			m_workingStream = ms;
			Log.Add("RebuildXrefAndTrailer completed");
		}

		private void assertStream(Stream s)
		{
			// Each step reads the working stream from its start rather than from where the
			// previous step left it.
			if(s.CanSeek)
				s.Position = 0;
		}

		public override void Close()
		{
			// Both streams are cleared here, so any later Save or Recover has nothing to work on.
			m_inputStream = null;
			m_workingStream = null;

		    base.Close();
		}

		private static int IndexOf(byte[] buffer, string valueToSearch)
		{
			var valueToSearchBytes = new byte[valueToSearch.Length];
			for(var i = 0; i <= buffer.Length-valueToSearch.Length; i++)
			{
				for(var j = 0; j < valueToSearch.Length; j++)
					valueToSearchBytes[j] = buffer[i+j];

				// Each window is ASCII-decoded and compared as text; bytes above 127 decode to
				// '?', so they never match the markers. Returns the first offset or -1.
				if(System.Text.Encoding.ASCII.GetString(valueToSearchBytes) == valueToSearch)
					return i;
			}

			return -1;
		}

		private static int LastIndexOf(byte[] buffer, string valueToSearch)
		{
			var valueToSearchBytes = new byte[valueToSearch.Length];
			// Scans backwards from the last full window and returns the first match met, which is
			// the highest offset.
			for(var i = buffer.Length-valueToSearch.Length; i > 0; i--)
			{
				for(var j = 0; j < valueToSearch.Length; j++)
					valueToSearchBytes[j] = buffer[i+j];

				if(System.Text.Encoding.ASCII.GetString(valueToSearchBytes) == valueToSearch)
					return i;
			}

			return -1;
		}
	}
}
