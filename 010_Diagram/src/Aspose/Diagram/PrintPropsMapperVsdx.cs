using Aspose.Diagram;
using Aspose.Diagram.Transformation;
using com.aspose.diagram;
using Com.Aspose.Core.System;
using Com.Aspose.Diagram.Transformation;
using System;

namespace Aspose.Diagram
{
	/// <summary>
	///Represents the mapper class of PrintProps object for .vsdx format.
	/// </summary>
	class PrintPropsMapperVsdx : MapperBase
	{
		private PrintProps m_PrintProps;
		/// <summary>
		///Initializes a new instance of the <see cref="PrintPropsMapperVsdx" /> class.
		/// </summary>
		public PrintPropsMapperVsdx(PrintProps printprops, XmlHelperBase xmlHelper) :base(printprops.GetRootNode(), xmlHelper)
		{

			m_PrintProps = printprops;
			FillKeyFunc();
		}

		/// <summary>
		/// Fills the key function.
		/// </summary>
		protected void FillKeyFunc()
		{
			// Each print setting element is routed to the handler of the same name, and only these
			// fifteen names are handled.
			GetKeyFunc().Add("PageLeftMargin", new SetKey[] { new SetKey(this, "LoadPageLeftMargin") });
			GetKeyFunc().Add("PageRightMargin", new SetKey[] { new SetKey(this, "LoadPageRightMargin") });
			GetKeyFunc().Add("PageTopMargin", new SetKey[] { new SetKey(this, "LoadPageTopMargin") });
			GetKeyFunc().Add("PageBottomMargin", new SetKey[] { new SetKey(this, "LoadPageBottomMargin") });
			GetKeyFunc().Add("ScaleX", new SetKey[] { new SetKey(this, "LoadScaleX") });
			GetKeyFunc().Add("ScaleY", new SetKey[] { new SetKey(this, "LoadScaleY") });
			GetKeyFunc().Add("PagesX", new SetKey[] { new SetKey(this, "LoadPagesX") });
			GetKeyFunc().Add("PagesY", new SetKey[] { new SetKey(this, "LoadPagesY") });
			GetKeyFunc().Add("CenterX", new SetKey[] { new SetKey(this, "LoadCenterX") });
			GetKeyFunc().Add("CenterY", new SetKey[] { new SetKey(this, "LoadCenterY") });
			GetKeyFunc().Add("OnPage", new SetKey[] { new SetKey(this, "LoadOnPage") });
			GetKeyFunc().Add("PrintGrid", new SetKey[] { new SetKey(this, "LoadPrintGrid") });
			GetKeyFunc().Add("PrintPageOrientation", new SetKey[] { new SetKey(this, "LoadPrintPageOrientation") });
			GetKeyFunc().Add("PaperKind", new SetKey[] { new SetKey(this, "LoadPaperKind") });
			GetKeyFunc().Add("PaperSource", new SetKey[] { new SetKey(this, "LoadPaperSource") });
		} 

		/// <summary>
		/// Handles the PageLeftMargin element.
		/// </summary>
		public void LoadPageLeftMargin()
		{
			// The margin, scale, page count, centering, grid and paper handlers all load the
			// matching cell through the shared Load overload, with no extra handling.
			Load(m_PrintProps.PageLeftMargin);
		}

		/// <summary>
		/// Handles the PageRightMargin element.
		/// </summary>
		public void LoadPageRightMargin()
		{
			Load(m_PrintProps.PageRightMargin);
		}

		/// <summary>
		/// Handles the PageTopMargin element.
		/// </summary>
		public void LoadPageTopMargin()
		{
			Load(m_PrintProps.PageTopMargin);
		}

		/// <summary>
		/// Handles the PageBottomMargin element.
		/// </summary>
		public void LoadPageBottomMargin()
		{
			Load(m_PrintProps.PageBottomMargin);
		}

		/// <summary>
		/// Handles the ScaleX element.
		/// </summary>
		public void LoadScaleX()
		{
			Load(m_PrintProps.ScaleX);
		}

		/// <summary>
		/// Handles the ScaleY element.
		/// </summary>
		public void LoadScaleY()
		{
			Load(m_PrintProps.ScaleY);
		}

		/// <summary>
		/// Handles the PagesX element.
		/// </summary>
		public void LoadPagesX()
		{
			Load(m_PrintProps.PagesX);
		}

		/// <summary>
		/// Handles the PagesY element.
		/// </summary>
		public void LoadPagesY()
		{
			Load(m_PrintProps.PagesY);
		}

		/// <summary>
		/// Handles the CenterX element.
		/// </summary>
		public void LoadCenterX()
		{
			Load(m_PrintProps.CenterX);
		}

		/// <summary>
		/// Handles the CenterY element.
		/// </summary>
		public void LoadCenterY()
		{
			Load(m_PrintProps.CenterY);
		}

		/// <summary>
		/// Handles the OnPage element.
		/// </summary>
		public void LoadOnPage()
		{
			Load(m_PrintProps.OnPage);
		}

		/// <summary>
		/// Handles the PrintGrid element.
		/// </summary>
		public void LoadPrintGrid()
		{
			Load(m_PrintProps.PrintGrid);
		}

		/// <summary>
		/// Handles the PrintPageOrientation element.
		/// </summary>
		public void LoadPrintPageOrientation()
		{
			Load(m_PrintProps.PrintPageOrientation.Ufe);
			// The orientation goes through Update instead of a direct assignment, and a missing
			// Value passes Int32.MinValue to it.
			m_PrintProps.PrintPageOrientation.Update((PrintPageOrientationValue)GetXmlHelper().TryGetValue("Value", Int32.MinValue));
		}

		/// <summary>
		/// Handles the PaperKind element.
		/// </summary>
		public void LoadPaperKind()
		{
			Load(m_PrintProps.PaperKind);
		}

		/// <summary>
		/// Handles the PaperSource element.
		/// </summary>
		public void LoadPaperSource()
		{
			Load(m_PrintProps.PaperSource);
		}
	}
}
