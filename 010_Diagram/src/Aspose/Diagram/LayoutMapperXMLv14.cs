using System.Xml;
namespace Aspose.Diagram
{
	/// <summary>
	/// This mapper adds the Relationships and DisplayLevel cells of the newer format on top of the
	/// vx layout mapping.
	/// </summary>
	internal class LayoutMapperXMLv14:LayoutMapperXMLvx
	{
		private Layout m_Layout;
        public LayoutMapperXMLv14(Layout layout,AsposeXmlHelper xmlHelper):base(layout, xmlHelper)
		{
			m_Layout = layout;
		}

		protected override void FillKeyFunc()
		{
			// The base keys are registered first so that all of the earlier layout cells are still
			// recognized.
			base.FillKeyFunc();
            // These two keys are registered with a value function only and no formula function.
            base.Key_Func_Add(XmlTagV11.LAYOUT_RELATIONSHIPS, new KeyFunc(this, XmlTagV11.LAYOUT_RELATIONSHIPS_V_VAL));
            base.Key_Func_Add(XmlTagV11.LAYOUT_DISPLAY_LEVEL, new KeyFunc(this, XmlTagV11.LAYOUT_DISPLAY_LEVEL_V_VAL));
        }
		public override void Save()
		{
            if (!m_AsposeXmlReader.IsEmpty)
            {
                // The base output is written first, and the new cells then follow it in a separate
                // element that reuses the source tag name.
                base.Save();
                // The extra element appears only when at least one of the two cells differs from
                // its default, so older content produces no extra output.
                if (!m_Layout.Relationships.IsDefault || !m_Layout.DisplayLevel.IsDefault)
                {
                    //Writes start element
                    m_XmlWriter.Write_Start_Element(m_AsposeXmlReader.LocalName, XmlNodeType.Element);

                    //Writes layout relationships
                    SaveRelationships(XmlTagV11.LAYOUT_RELATIONSHIPS);
                    //Writes layout display level
                    SaveDisplayLevel(XmlTagV11.LAYOUT_DISPLAY_LEVEL);

                    //Writes end element
                    m_XmlWriter.Write_End_Element();
                }
            }
		}

		/// <summary>
		/// Loads the property relationships.
		/// </summary>
		public void LoadRelationships()
		{
            base.LoadConstant(m_Layout.Relationships);
		}

        /// <summary>
        /// Loads the property DisplayLevel.
        /// </summary>
        public void LoadDisplayLevel()
        {
            base.LoadConstant(m_Layout.DisplayLevel);
        }

		/// <summary>
		/// Saves the property relationships.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveRelationships(string element)
		{
			// These cells are written as elements, while the vx mapper writes ShapePlaceStyle with
			// the Attribute node type.
			base.SaveConstant(element, m_Layout.Relationships, XmlNodeType.Element);
		}
        /// <summary>
        /// Saves the property DisplayLevel.
        /// </summary>
        /// <param name="element">The element.</param>
        public void SaveDisplayLevel(string element)
        {
            base.SaveConstant(element, m_Layout.DisplayLevel, XmlNodeType.Element);
        }
	}
}
