using System;
using System.Xml;
namespace Aspose.Diagram
{
	/// <summary>
	/// Adds the ShapePlaceStyle cell to the base layout mapping.
	/// </summary>
	internal class LayoutMapperXMLvx:LayoutMapperXML
	{
		private Layout m_Layout;
        public LayoutMapperXMLvx(Layout layout,AsposeXmlHelper xmlHelper):base(layout, xmlHelper)
		{
			m_Layout = layout;
		}

		/// <summary>
		/// Fills the key func.
		/// </summary>
		protected override void FillKeyFunc()
		{
			base.FillKeyFunc();
			// This key is registered with a formula function only; the value is read separately in
			// LoadShapePlaceStyle.
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_PLACE_STYLE, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PLACE_STYLE_UF));
		}

        public override void Save()
        {
            if (!m_AsposeXmlReader.IsEmpty)
            {
                // The base output comes first, and ShapePlaceStyle follows in its own element only
                // when it is not at its default.
                base.Save();
                if (!m_Layout.ShapePlaceStyle.IsDefault)
                {
                    //Writes start element
                    m_XmlWriter.Write_Start_Element(this.m_AsposeXmlReader.LocalName, XmlNodeType.Attribute);

                    //Writes shape place style
                    SaveShapePlaceStyle(XmlTagV11.LAYOUT_SHAPE_PLACE_STYLE);

                    //Writes end element
                    m_XmlWriter.Write_End_Element();
                }
            }
        }
		/// <summary>
		/// Loads the shape place style.
		/// </summary>
		public void LoadShapePlaceStyle()
		{
            base.LoadConstant(m_Layout.ShapePlaceStyle.Ufe);
            // The integer value is cast to the enum without a range check, in the same way as the
            // base coded cells.
            m_Layout.ShapePlaceStyle.Value = (ShapePlaceStyleValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Saves the shape place style.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapePlaceStyle(string element)
		{
			base.SaveConstant(element, m_Layout.ShapePlaceStyle.Ufe, (int)m_Layout.ShapePlaceStyle.Value, XmlNodeType.Attribute);
		}
	}
}
