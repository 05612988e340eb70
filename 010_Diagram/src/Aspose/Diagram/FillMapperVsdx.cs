/*
 * Loads the fill and shadow cells of a shape sheet from vsdx XML into an existing Fill object. The
 * constructor binds the mapper to fill.Node and registers one handler method per cell tag, naming
 * it with nameof. Each handler passes the matching Fill cell to LoadAttribute, which fills that
 * cell object in place. ShapeShdwType and ShapeShdwShow are enum cells that also set their Value
 * from the V attribute; the other fourteen handlers do nothing more.
 */
namespace Aspose.Diagram
{
	internal class FillMapperVsdx : ShapeSheetMapper
	{
		/// <summary>
		/// Target of every handler; it is set once in the constructor and never replaced, so all
		/// cells read by one mapper land in the same Fill.
		/// </summary>
		private Fill m_Fill = null;

		/// <summary>
		/// fill must not be null, because its Node is read for the base call before the body runs.
		/// </summary>
		public FillMapperVsdx(Fill fill, IXmlHelper xmlHelper) : base(fill.Node, xmlHelper)
		{
			m_Fill = fill;
			FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			// A tag with no entry here has no handler in this mapper; each of the sixteen tags
			// maps to exactly one method.
			m_KeysMap.Add(VsdxTag.FillBkgnd, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadFillBkgnd)) });
			m_KeysMap.Add(VsdxTag.FillBkgndTrans, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadFillBkgndTrans)) });
			m_KeysMap.Add(VsdxTag.FillForegnd, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadFillForegnd)) });
			m_KeysMap.Add(VsdxTag.FillForegndTrans, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadFillForegndTrans)) });
			m_KeysMap.Add(VsdxTag.FillPattern, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadFillPattern)) });
			m_KeysMap.Add(VsdxTag.ShdwBkgnd, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShdwBkgnd)) });
			m_KeysMap.Add(VsdxTag.ShdwBkgndTrans, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShdwBkgndTrans)) });
			m_KeysMap.Add(VsdxTag.ShdwForegnd, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShdwForegnd)) });
			m_KeysMap.Add(VsdxTag.ShdwForegndTrans, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShdwForegndTrans)) });
			m_KeysMap.Add(VsdxTag.ShdwPattern, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShdwPattern)) });
			m_KeysMap.Add(VsdxTag.ShapeShdwObliqueAngle, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShapeShdwObliqueAngle)) });
			m_KeysMap.Add(VsdxTag.ShapeShdwOffsetX, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShapeShdwOffsetX)) });
			m_KeysMap.Add(VsdxTag.ShapeShdwOffsetY, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShapeShdwOffsetY)) });
			m_KeysMap.Add(VsdxTag.ShapeShdwScaleFactor, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShapeShdwScaleFactor)) });
			m_KeysMap.Add(VsdxTag.ShapeShdwShow, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShapeShdwShow)) });
			m_KeysMap.Add(VsdxTag.ShapeShdwType, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadShapeShdwType)) });
		}

		public void LoadFillForegnd()
		{
			// Colour and pattern cells carry no enum value, so LoadAttribute alone fills them.
			LoadAttribute(m_Fill.FillForegnd);
		}

		public void LoadFillBkgnd()
		{
			LoadAttribute(m_Fill.FillBkgnd);
		}

		public void LoadFillPattern()
		{
			LoadAttribute(m_Fill.FillPattern);
		}

		public void LoadShdwForegnd()
		{
			LoadAttribute(m_Fill.ShdwForegnd);
		}

		public void LoadShdwBkgnd()
		{
			LoadAttribute(m_Fill.ShdwBkgnd);
		}

		public void LoadShdwPattern()
		{
			LoadAttribute(m_Fill.ShdwPattern);
		}

		public void LoadFillForegndTrans()
		{
			// Transparency cells follow the same path as the colours they pair with.
			LoadAttribute(m_Fill.FillForegndTrans);
		}

		public void LoadFillBkgndTrans()
		{
			LoadAttribute(m_Fill.FillBkgndTrans);
		}

		public void LoadShdwForegndTrans()
		{
			LoadAttribute(m_Fill.ShdwForegndTrans);
		}

		public void LoadShdwBkgndTrans()
		{
			LoadAttribute(m_Fill.ShdwBkgndTrans);
		}

		/// <summary>
		/// Enum cells read the formula through Ufe, then take the value from the V attribute as an
		/// integer.
		/// </summary>
		public void LoadShapeShdwType()
		{
			LoadAttribute(m_Fill.ShapeShdwType.Ufe);
			// A missing V attribute leaves int.MinValue cast to the enum rather than keeping the
			// previous value.
			m_Fill.ShapeShdwType.Value = (ShapeShdwTypeValue)m_XmlHelper.GetAttribute(VsdxTag.V, int.MinValue);
		}

		public void LoadShapeShdwShow()
		{
			LoadAttribute(m_Fill.ShapeShdwShow.Ufe);
			// This reads V in the same way as ShapeShdwType, whereas the enum cells in the field
			// mapper read F.
			m_Fill.ShapeShdwShow.Value = (ShapeShdwShowValue)m_XmlHelper.GetAttribute(VsdxTag.V, int.MinValue);
		}

		public void LoadShapeShdwOffsetX()
		{
			// The offset, oblique angle and scale factor cells are plain numeric cells that
			// LoadAttribute handles alone.
			LoadAttribute(m_Fill.ShapeShdwOffsetX);
		}

		public void LoadShapeShdwOffsetY()
		{
			LoadAttribute(m_Fill.ShapeShdwOffsetY);
		}

		public void LoadShapeShdwObliqueAngle()
		{
			LoadAttribute(m_Fill.ShapeShdwObliqueAngle);
		}

		public void LoadShapeShdwScaleFactor()
		{
			LoadAttribute(m_Fill.ShapeShdwScaleFactor);
		}
	}
}
