/*
 * Declares the Hydra module controller for this assembly, the two cross-platform interfaces that
 * hosts use to drive the PDF plugins, and the numeric result codes returned by the load methods.
 * The controller only sets up two 16x16 image lists owned by its component container. IPdfium is
 * the wider contract and adds viewer operations such as search, zoom, printing and UI text.
 * IPdfiumNonVisual keeps only the load, page count, export and split calls that
 * PdfiumNonVisualPlugin implements.
 */
using System.Drawing;
using System.Windows.Forms;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;

namespace pdfmod
{
	#region ModuleController
	[ModuleController]
	public class TheModuleController : ModuleController
	{
		private System.ComponentModel.IContainer components;

		public TheModuleController():
			base()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both lists are created with the container, so disposing the controller also disposes
		/// them. They are published through the LargeImages and SmallImages properties that come
		/// from ModuleController.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.smallImages = new System.Windows.Forms.ImageList(this.components);
			this.largeImages = new System.Windows.Forms.ImageList(this.components);
			
			// 
			// smallImages
			// 
			this.smallImages.ColorDepth = ColorDepth.Depth8Bit;
			this.smallImages.ImageSize = new Size(16, 16);
			this.smallImages.TransparentColor = Color.Transparent;
			// 
			// largeImages
			// 
			this.largeImages.ColorDepth = ColorDepth.Depth8Bit;
			this.largeImages.ImageSize = new Size(16, 16);
			this.largeImages.TransparentColor = Color.Transparent;
			this.LargeImages = largeImages;
			this.SmallImages = smallImages;
		}

		private System.Windows.Forms.ImageList smallImages;
		private System.Windows.Forms.ImageList largeImages;
	}	
	#endregion
	
	#region Interfaces
	/// <summary>
	/// The GUID gives the interface a fixed identity, and a host that looks it up by this value
	/// would no longer find it if it changed.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("46429BAF-7C49-4773-8EF1-2960CB8DF0BA")]
	public interface IPdfium: IHYCrossPlatformInterface
	{
		int LoadPdf(string inputPath);
		int LoadPdfWithPassword(string inputPath, string password);
		void FocusPdfViewer();
		int GetNumberOfPages();
		int GetCurrentPage();
		string[] GetDocumentMetadata();
		int StartSearch(string text, int pageIndex);
		int FindNext();
		int FindPrevious();
		void RemoveSearchHighlight();
		string SavePageAsPng(int page, string outputPath);
		string SavePageAsJpeg(int page, string outputPath);
		string SavePageAsPng(int page, string outputPath, int dpi);
		string SavePageAsJpeg(int page, string outputPath, int dpi);
		string SaveAsTextFile(string outputPath);
		void ShowPrintDialog();
		void SplitDocument(string outputPath, int startPage, int endPage);
		void TearDownPlugin();
		void SetDarkStyles();
		bool CanCopy();
		void Copy();
		void SelectAll();
		void ZoomIn();
		void ZoomOut();
		void Zoom100();
		void ZoomFit();
		void Rotate();
		/// <summary>
		/// Parameter order is part of the contract: after the first three strings, each label is
		/// followed by its tooltip.
		/// </summary>
		void SetUIStrings(string copy, string selectAll, string zoomToolTip,
			string actualSize, string actualSizeTooltip,
			string fitPage, string fitPageTooltip,
			string fitWidth, string fitWidthTooltip,
			string fitHeight, string fitHeightTooltip,
			string zoomOut, string zoomOutTooltip,
			string zoomIn, string zoomInTooltip,
			string singlePage, string singlePageTooltip,
			string continuousVertical, string continuousVerticalTooltip,
			string continuousHorizontal, string continuousHorizontalTooltip,
			string continuousFacing, string continuousFacingTooltip,
			string firstPage, string firstPageTooltip,
			string previousPage, string previousPageTooltip,
			string nextPage, string nextPageTooltip,
			string lastPage, string lastPageTooltip
			);
	}
	
	/// <summary>
	/// A subset of IPdfium that leaves out LoadPdfWithPassword, although PdfiumNonVisualPlugin
	/// still provides that method as a public member.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("4B12783A-7D0B-401A-8ED7-D64584C41581")]
	public interface IPdfiumNonVisual: IHYCrossPlatformInterface
	{
		int LoadPdf(string inputPath);
		int GetNumberOfPages();
		string SavePageAsPng(int page, string outputPath);
		string SavePageAsJpeg(int page, string outputPath);
		string SavePageAsPng(int page, string outputPath, int dpi);
		string SavePageAsJpeg(int page, string outputPath, int dpi);
		string SaveAsTextFile(string outputPath);
		void SplitDocument(string outputPath, int startPage, int endPage);
	}
	
	#endregion

	/// <summary>
	/// Callers receive these codes as plain ints through the interfaces, so the numbers themselves
	/// have to stay stable.
	/// </summary>
	internal enum PdfExceptions
	{
		OK = 0,
		InvalidPassword = 1,
		InvalidPdfFile = 2,
		OtherException = 3
	}
}
