/*
 * Keeps one loaded PDF per plugin instance and exposes it to a Hydra host through
 * IPdfiumNonVisual. A caller loads a file first with LoadPdf or LoadPdfWithPassword. These replace
 * the document field and report the result as a PdfExceptions code. The page count, image, text
 * and split methods then pass that same document on to PdfiumUtils. When the first load attempt
 * fails with library error 123, the file is reopened as a FileStream, which stays open alongside
 * the document until the next load or Dispose.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Exceptions;
using RemObjects.Hydra;

namespace pdfmod
{
	[Plugin]
	[NonVisualPlugin]
	public class PdfiumNonVisualPlugin : NonVisualPlugin, IPdfiumNonVisual
	{
		private PdfDocument doc;
		private FileStream unicodeFilenameStream;
		
		public PdfiumNonVisualPlugin()
			:base()
		{
			// The library is initialized with the key before any document can be loaded, and both
			// constructors do this.
			PdfCommon.Initialize(PdfiumUtils.PDFIUM_LICENSE_KEY);

			doc = null;

			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		public PdfiumNonVisualPlugin(System.ComponentModel.IContainer container)
			: base()
		{
			// Registering with the container lets the container dispose this plugin, and with it
			// the document and stream.
			container.Add(this);
			PdfCommon.Initialize(PdfiumUtils.PDFIUM_LICENSE_KEY);

			doc = null;

			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		public int LoadPdf(string inputPath)
		{
			return LoadPdfWithPassword(inputPath, null);
		}

		public int LoadPdfWithPassword(string inputPath, string password)
		{
			// Any earlier document and its backing stream are released first, so a failed load
			// leaves doc null rather than still holding the previous file.
			if (doc != null)
			{
				doc.Dispose();
				doc = null;
			}
			if (unicodeFilenameStream != null)
				unicodeFilenameStream.Close();
            unicodeFilenameStream = null;
			try 
			{
				// LoadPdf reaches this point with a null password.
				doc = PdfDocument.Load(inputPath, null, password);
			}
			catch (InvalidPasswordException) 
			{
				return (int) PdfExceptions.InvalidPassword;
			}
			catch (BadFormatException) 
			{
				return (int) PdfExceptions.InvalidPdfFile;
			}
			catch (PdfiumException pdfiumEx) 
			{
				uint errorCode = pdfiumEx.ErrorCode;
				// Only this error code triggers the stream fallback; any other library error is
				// reported as OtherException.
				if (errorCode == 123) // Contains Unicode Filename (UTF-8)
				{
					// Support unicode files
					try 
					{
						// The stream must outlive this call, so it is kept in the field and closed
						// by the next load or Dispose rather than by a using block.
						unicodeFilenameStream = File.OpenRead(inputPath);
			            doc = PdfDocument.Load(unicodeFilenameStream, null, password);
						return (int) PdfExceptions.OK;
					}
					catch (InvalidPasswordException) 
					{
						if (unicodeFilenameStream != null)
							unicodeFilenameStream.Close();
						return (int) PdfExceptions.InvalidPassword;
					}
					catch (BadFormatException) 
					{
						if (unicodeFilenameStream != null)
							unicodeFilenameStream.Close();
						return (int) PdfExceptions.InvalidPdfFile;
					}
					catch (Exception) 
					{
						if (unicodeFilenameStream != null)
							unicodeFilenameStream.Close();
						return (int) PdfExceptions.OtherException;
					}
				}
				return (int) PdfExceptions.OtherException;
			}
			catch (Exception) 
			{
				return (int) PdfExceptions.OtherException;
			}

			return (int) PdfExceptions.OK;
		}

		/// <summary>
		/// Needs a successful load first, because doc is null before any load and after a failed
		/// one.
		/// </summary>
		public int GetNumberOfPages()
		{
			return doc.Pages.Count;
		}

		/// <summary>
		/// The overloads without a dpi argument render at 72, which PdfiumUtils treats as scale 1.
		/// </summary>
		public string SavePageAsPng(int page, string outputPath)
		{
			return SavePageAsPng(page, outputPath, 72);
		}
		
		public string SavePageAsJpeg(int page, string outputPath)
		{
			return SavePageAsJpeg(page, outputPath, 72);
		}
		
		public string SavePageAsPng(int page, string outputPath, int dpi)
		{
			return PdfiumUtils.SavePageAsPng(doc, page, outputPath, dpi);
		}
		
		public string SavePageAsJpeg(int page, string outputPath, int dpi)
		{
			return PdfiumUtils.SavePageAsJpeg(doc, page, outputPath, dpi);
		}

		public string SaveAsTextFile(string outputPath)
		{
			return PdfiumUtils.SaveAsTextFile(doc, outputPath);
		}

		/// <summary>
		/// Page numbers are zero-based here, and PdfiumUtils converts them to the one-based range
		/// the library expects.
		/// </summary>
		public void SplitDocument(string outputPath, int startPage, int endPage)
		{
			PdfiumUtils.SplitDocument(doc, outputPath, startPage, endPage);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The document is released before the stream it may have been loaded from, and the
			// designer container is released last.
			if (disposing)
			{
				if (doc != null)
				{
					doc.Dispose();
					doc = null;
				}
				if (unicodeFilenameStream != null)
				{
					unicodeFilenameStream.Close();
					unicodeFilenameStream = null;
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
			
		#endregion
	}
}
