/*
 * Fills a page sheet's PageProps from cell elements: page size, drawing scale and size types,
 * shadow settings, snap and UI visibility. The base constructor is given the page sheet node
 * rather than a node belonging to PageProps. Each key names a Load method below, built from the
 * element name with "Load" prefixed. Scalar cells pass only through ReadCell. The typed cells also
 * cast an integer attribute to their enum. PageSheetMapperVsdx merges this map into its own.
 */
using Aspose.Diagram.Legacy;


namespace Aspose.Diagram
{
	internal class PagePropsMapperVsdx : MapperBase
	{
		private PageProps m_PageProps;

		public PagePropsMapperVsdx(PageProps pageprops, IVSDXXMLHelper xmlHelper)
			: base(pageprops.GetPageSheetNode(), xmlHelper)
		{
			m_PageProps = pageprops;
            FillKeyFunc();
		}

		#region Fill Key Mapping

		protected void FillKeyFunc()
		{
			GetKeyFuncMap().Add("PageWidth", new KeyFunc[] { new KeyFunc(this, "LoadPageWidth") });

			GetKeyFuncMap().Add("PageHeight", new KeyFunc[] { new KeyFunc(this, "LoadPageHeight") });

			GetKeyFuncMap().Add("ShdwOffsetX", new KeyFunc[] { new KeyFunc(this, "LoadShdwOffsetX") });

			GetKeyFuncMap().Add("ShdwOffsetY", new KeyFunc[] { new KeyFunc(this, "LoadShdwOffsetY") });

			GetKeyFuncMap().Add("PageScale", new KeyFunc[] { new KeyFunc(this, "LoadPageScale") });

			GetKeyFuncMap().Add("DrawingScale", new KeyFunc[] { new KeyFunc(this, "LoadDrawingScale") });

			GetKeyFuncMap().Add("DrawingSizeType", new KeyFunc[] { new KeyFunc(this, "LoadDrawingSizeType") });

			GetKeyFuncMap().Add("DrawingScaleType", new KeyFunc[] { new KeyFunc(this, "LoadDrawingScaleType") });

			GetKeyFuncMap().Add("InhibitSnap", new KeyFunc[] { new KeyFunc(this, "LoadInhibitSnap") });

			GetKeyFuncMap().Add("UIVisibility", new KeyFunc[] { new KeyFunc(this, "LoadUIVisibility") });

			GetKeyFuncMap().Add("ShdwType", new KeyFunc[] { new KeyFunc(this, "LoadShdwType") });

			GetKeyFuncMap().Add("ShdwObliqueAngle", new KeyFunc[] { new KeyFunc(this, "LoadShdwObliqueAngle") });

			GetKeyFuncMap().Add("ShdwScaleFactor", new KeyFunc[] { new KeyFunc(this, "LoadShdwScaleFactor") });

			GetKeyFuncMap().Add("DrawingResizeType", new KeyFunc[] { new KeyFunc(this, "LoadDrawingResizeType") });

		}

		#endregion

		#region Property Readers

		/// <summary>
		/// Width and height are separate keys, so each is read only when its own element appears.
		/// </summary>
		public void LoadPageWidth()
		{
			ReadCell(m_PageProps.PageWidth);
		}

		public void LoadPageHeight()
		{
			ReadCell(m_PageProps.PageHeight);
		}

		public void LoadShdwOffsetX()
		{
			ReadCell(m_PageProps.ShdwOffsetX);
		}

		public void LoadShdwOffsetY()
		{
			ReadCell(m_PageProps.ShdwOffsetY);
		}

		public void LoadPageScale()
		{
			ReadCell(m_PageProps.PageScale);
		}

		public void LoadDrawingScale()
		{
			ReadCell(m_PageProps.DrawingScale);
		}

		/// <summary>
		/// Two-step read: ReadCell fills the wrapped Cell, then the DrawingSizeType attribute is
		/// cast to DrawingSizeTypeValue. A missing attribute yields int.MinValue cast to the enum,
		/// and that value is not range-checked.
		/// </summary>
		public void LoadDrawingSizeType()
		{
			ReadCell(m_PageProps.DrawingSizeType.Cell);
			m_PageProps.DrawingSizeType.Value = (DrawingSizeTypeValue)m_xmlHelper.ReadValue("DrawingSizeType", int.MinValue);
		}

		/// <summary>
		/// Same two-step read, ending in a DrawingScaleTypeValue.
		/// </summary>
		public void LoadDrawingScaleType()
		{
			ReadCell(m_PageProps.DrawingScaleType.Cell);
			m_PageProps.DrawingScaleType.Value = (DrawingScaleTypeValue)m_xmlHelper.ReadValue("DrawingScaleType", int.MinValue);
		}

		public void LoadInhibitSnap()
		{
			ReadCell(m_PageProps.InhibitSnap);
		}

		/// <summary>
		/// Same pattern; UIVisibility keeps both the cell and a typed enum value.
		/// </summary>
		public void LoadUIVisibility()
		{
			ReadCell(m_PageProps.UIVisibility.Cell);
			m_PageProps.UIVisibility.Value = (UIVisibilityValue)m_xmlHelper.ReadValue("UIVisibility", int.MinValue);
		}

        /// <summary>
        /// Same two-step read, ending in a ShdwTypeValue.
        /// </summary>
        public void LoadShdwType()
		{
			ReadCell(m_PageProps.ShdwType.Cell);
            m_PageProps.ShdwType.Value = (ShdwTypeValue)m_xmlHelper.ReadValue("ShdwType", int.MinValue);
        }

		/// <summary>
		/// ShdwObliqueAngle and ShdwScaleFactor are plain cells with no enum value.
		/// </summary>
		public void LoadShdwObliqueAngle()
		{
			ReadCell(m_PageProps.ShdwObliqueAngle);
		}

		public void LoadShdwScaleFactor()
		{
			ReadCell(m_PageProps.ShdwScaleFactor);
		}

		/// <summary>
		/// Same two-step read, ending in a DrawingResizeTypeValue.
		/// </summary>
		public void LoadDrawingResizeType()
		{
			ReadCell(m_PageProps.DrawingResizeType.Cell);
			m_PageProps.DrawingResizeType.Value = (DrawingResizeTypeValue)m_xmlHelper.ReadValue("DrawingResizeType", int.MinValue);
		}

		#endregion
	}
}
