/*
 * Fills the PageLayout object passed in with a page sheet's layout cells: placement, routing, line
 * jumps, spacing and page-break handling. The constructor stores the target and then fills the
 * inherited key map. Each entry pairs an element name with a KeyFunc that names one of the Load
 * methods below. Plain cells go straight through the inherited ReadCell. Enum-backed cells read
 * the wrapped Cell first and then cast an integer attribute to their enum type.
 * PageSheetMapperVsdx merges this map into its own, so these entries also serve when a whole page
 * sheet is read.
 */
using Aspose.Diagram.Legacy;


namespace Aspose.Diagram
{
	internal class PageLayoutMapperVsdx : MapperBase
	{
		/// <summary>
		/// Every Load method writes into this object; it is assigned once in the constructor and
		/// never replaced.
		/// </summary>
		private PageLayout m_PageLayout;

		public PageLayoutMapperVsdx(PageLayout pageLayout, IVSDXXMLHelper xmlHelper)
			: base(pageLayout.GetNode(), xmlHelper)
		{
			// The base constructor has already received the layout's own node; the target is
			// stored before the map is filled so each registered method has an object to write
			// into.
			m_PageLayout = pageLayout;
			FillKeyFunc();
		}

		#region Fill Key Mapping

		/// <summary>
		/// Each key is an element name, and its string is that name with "Load" prefixed, for
		/// example "PlowCode" to "LoadPlowCode"; keep the string and the method name in step when
		/// renaming either.
		/// </summary>
		protected void FillKeyFunc()
		{
			GetKeyFuncMap().Add("ResizePage", new KeyFunc[] { new KeyFunc(this, "LoadResizePage") });

			GetKeyFuncMap().Add("EnableGrid", new KeyFunc[] { new KeyFunc(this, "LoadEnableGrid") });

			GetKeyFuncMap().Add("DynamicsOff", new KeyFunc[] { new KeyFunc(this, "LoadDynamicsOff") });

			GetKeyFuncMap().Add("CtrlAsInput", new KeyFunc[] { new KeyFunc(this, "LoadCtrlAsInput") });

			GetKeyFuncMap().Add("PlaceStyle", new KeyFunc[] { new KeyFunc(this, "LoadPlaceStyle") });

			GetKeyFuncMap().Add("RouteStyle", new KeyFunc[] { new KeyFunc(this, "LoadRouteStyle") });

			GetKeyFuncMap().Add("PlaceDepth", new KeyFunc[] { new KeyFunc(this, "LoadPlaceDepth") });

			GetKeyFuncMap().Add("PlowCode", new KeyFunc[] { new KeyFunc(this, "LoadPlowCode") });

			GetKeyFuncMap().Add("LineJumpCode", new KeyFunc[] { new KeyFunc(this, "LoadLineJumpCode") });

			GetKeyFuncMap().Add("LineJumpStyle", new KeyFunc[] { new KeyFunc(this, "LoadLineJumpStyle") });

			GetKeyFuncMap().Add("PageLineJumpDirX", new KeyFunc[] { new KeyFunc(this, "LoadPageLineJumpDirX") });

			GetKeyFuncMap().Add("PageLineJumpDirY", new KeyFunc[] { new KeyFunc(this, "LoadPageLineJumpDirY") });

			GetKeyFuncMap().Add("LineToNodeX", new KeyFunc[] { new KeyFunc(this, "LoadLineToNodeX") });

			GetKeyFuncMap().Add("LineToNodeY", new KeyFunc[] { new KeyFunc(this, "LoadLineToNodeY") });

			GetKeyFuncMap().Add("BlockSizeX", new KeyFunc[] { new KeyFunc(this, "LoadBlockSizeX") });

			GetKeyFuncMap().Add("BlockSizeY", new KeyFunc[] { new KeyFunc(this, "LoadBlockSizeY") });

			GetKeyFuncMap().Add("AvenueSizeX", new KeyFunc[] { new KeyFunc(this, "LoadAvenueSizeX") });

			GetKeyFuncMap().Add("AvenueSizeY", new KeyFunc[] { new KeyFunc(this, "LoadAvenueSizeY") });

			GetKeyFuncMap().Add("LineToLineX", new KeyFunc[] { new KeyFunc(this, "LoadLineToLineX") });

			GetKeyFuncMap().Add("LineToLineY", new KeyFunc[] { new KeyFunc(this, "LoadLineToLineY") });

			GetKeyFuncMap().Add("LineJumpFactorX", new KeyFunc[] { new KeyFunc(this, "LoadLineJumpFactorX") });

			GetKeyFuncMap().Add("LineJumpFactorY", new KeyFunc[] { new KeyFunc(this, "LoadLineJumpFactorY") });

			GetKeyFuncMap().Add("LineAdjustFrom", new KeyFunc[] { new KeyFunc(this, "LoadLineAdjustFrom") });

			GetKeyFuncMap().Add("LineAdjustTo", new KeyFunc[] { new KeyFunc(this, "LoadLineAdjustTo") });

			GetKeyFuncMap().Add("PlaceFlip", new KeyFunc[] { new KeyFunc(this, "LoadPlaceFlip") });

			GetKeyFuncMap().Add("LineRouteExt", new KeyFunc[] { new KeyFunc(this, "LoadLineRouteExt") });

			GetKeyFuncMap().Add("PageShapeSplit", new KeyFunc[] { new KeyFunc(this, "LoadPageShapeSplit") });

			GetKeyFuncMap().Add("AvoidPageBreaks", new KeyFunc[] { new KeyFunc(this, "LoadAvoidPageBreaks") });
		}

		#endregion

		#region Property Readers

		/// <summary>
		/// Plain cell: the layout's existing cell object is handed to ReadCell, and no separate
		/// typed value is set.
		/// </summary>
		public void LoadResizePage()
		{
			ReadCell(m_PageLayout.ResizePage);
		}

		public void LoadEnableGrid()
		{
			ReadCell(m_PageLayout.EnableGrid);
		}

		public void LoadDynamicsOff()
		{
			ReadCell(m_PageLayout.DynamicsOff);
		}

		public void LoadCtrlAsInput()
		{
			ReadCell(m_PageLayout.CtrlAsInput);
		}

		/// <summary>
		/// Enum-backed cell: ReadCell handles the wrapped Cell, then the attribute named like the
		/// element is read as an int and cast to PlaceStyleValue. If the attribute is missing, the
		/// fallback int.MinValue is cast instead; C# does not check that a cast int is a defined
		/// enum member, so Value can hold an undefined PlaceStyleValue.
		/// </summary>
		public void LoadPlaceStyle()
		{
			ReadCell(m_PageLayout.PlaceStyle.Cell);
			m_PageLayout.PlaceStyle.Value = (PlaceStyleValue)m_xmlHelper.ReadValue("PlaceStyle", int.MinValue);
		}

		/// <summary>
		/// Same two-step read as LoadPlaceStyle, ending in a RouteStyleValue.
		/// </summary>
		public void LoadRouteStyle()
		{
			ReadCell(m_PageLayout.RouteStyle.Cell);
			m_PageLayout.RouteStyle.Value = (RouteStyleValue)m_xmlHelper.ReadValue("RouteStyle", int.MinValue);
		}

		public void LoadPlaceDepth()
		{
			ReadCell(m_PageLayout.PlaceDepth.Cell);
			m_PageLayout.PlaceDepth.Value = (PlaceDepthValue)m_xmlHelper.ReadValue("PlaceDepth", int.MinValue);
		}

		public void LoadPlowCode()
		{
			ReadCell(m_PageLayout.PlowCode);
		}

		/// <summary>
		/// Same two-step read; the line-jump code, style and the two page jump directions below
		/// each carry their own enum type.
		/// </summary>
		public void LoadLineJumpCode()
		{
			ReadCell(m_PageLayout.LineJumpCode.Cell);
			m_PageLayout.LineJumpCode.Value = (LineJumpCodeValue)m_xmlHelper.ReadValue("LineJumpCode", int.MinValue);
		}

		public void LoadLineJumpStyle()
		{
			ReadCell(m_PageLayout.LineJumpStyle.Cell);
			m_PageLayout.LineJumpStyle.Value = (LineJumpStyleValue)m_xmlHelper.ReadValue("LineJumpStyle", int.MinValue);
		}

		public void LoadPageLineJumpDirX()
		{
			ReadCell(m_PageLayout.PageLineJumpDirX.Cell);
			m_PageLayout.PageLineJumpDirX.Value = (PageLineJumpDirXValue)m_xmlHelper.ReadValue("PageLineJumpDirX", int.MinValue);
		}

		public void LoadPageLineJumpDirY()
		{
			ReadCell(m_PageLayout.PageLineJumpDirY.Cell);
			m_PageLayout.PageLineJumpDirY.Value = (PageLineJumpDirYValue)m_xmlHelper.ReadValue("PageLineJumpDirY", int.MinValue);
		}

		/// <summary>
		/// From here to LoadLineJumpFactorY all cells are plain and go through ReadCell alone. Each
		/// X and Y pair uses separate keys, so one axis can be present in the data without the
		/// other.
		/// </summary>
		public void LoadLineToNodeX()
		{
			ReadCell(m_PageLayout.LineToNodeX);
		}

		public void LoadLineToNodeY()
		{
			ReadCell(m_PageLayout.LineToNodeY);
		}

		public void LoadBlockSizeX()
		{
			ReadCell(m_PageLayout.BlockSizeX);
		}

		public void LoadBlockSizeY()
		{
			ReadCell(m_PageLayout.BlockSizeY);
		}

		public void LoadAvenueSizeX()
		{
			ReadCell(m_PageLayout.AvenueSizeX);
		}

		public void LoadAvenueSizeY()
		{
			ReadCell(m_PageLayout.AvenueSizeY);
		}

		public void LoadLineToLineX()
		{
			ReadCell(m_PageLayout.LineToLineX);
		}

		public void LoadLineToLineY()
		{
			ReadCell(m_PageLayout.LineToLineY);
		}

		public void LoadLineJumpFactorX()
		{
			ReadCell(m_PageLayout.LineJumpFactorX);
		}

		public void LoadLineJumpFactorY()
		{
			ReadCell(m_PageLayout.LineJumpFactorY);
		}

		/// <summary>
		/// Same pattern as LoadPlaceStyle; From and To are separate keys with separate enum types.
		/// </summary>
		public void LoadLineAdjustFrom()
		{
			ReadCell(m_PageLayout.LineAdjustFrom.Cell);
			m_PageLayout.LineAdjustFrom.Value = (LineAdjustFromValue)m_xmlHelper.ReadValue("LineAdjustFrom", int.MinValue);
		}

		public void LoadLineAdjustTo()
		{
			ReadCell(m_PageLayout.LineAdjustTo.Cell);
			m_PageLayout.LineAdjustTo.Value = (LineAdjustToValue)m_xmlHelper.ReadValue("LineAdjustTo", int.MinValue);
		}

		public void LoadPlaceFlip()
		{
			ReadCell(m_PageLayout.PlaceFlip.Cell);
			m_PageLayout.PlaceFlip.Value = (PlaceFlipValue)m_xmlHelper.ReadIntValue();
			m_PageLayout.PlaceFlip.Value = (PlaceFlipValue)m_xmlHelper.ReadValue("PlaceFlip", int.MinValue);
		}

		/// <summary>
		/// Same two-step read, ending in a LineRouteExtValue.
		/// </summary>
		public void LoadLineRouteExt()
		{
			ReadCell(m_PageLayout.LineRouteExt.Cell);
			m_PageLayout.LineRouteExt.Value = (LineRouteExtValue)m_xmlHelper.ReadValue("LineRouteExt", int.MinValue);
		}

		/// <summary>
		/// PageShapeSplit and AvoidPageBreaks are plain cells, read like ResizePage.
		/// </summary>
		public void LoadPageShapeSplit()
		{
			ReadCell(m_PageLayout.PageShapeSplit);
		}

		public void LoadAvoidPageBreaks()
		{
			ReadCell(m_PageLayout.AvoidPageBreaks);
		}

		#endregion
	}
}
