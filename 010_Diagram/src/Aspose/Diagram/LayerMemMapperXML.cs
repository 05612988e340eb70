/*
 * Reads and writes one layer membership record as XML. The Del attribute is copied on load and
 * save. The single child element, the layer member, is registered with its attribute names and
 * passed to the base class's constant load and save helpers.
 */
namespace Aspose.Diagram
{
	internal class LayerMemMapperXML:ArrayMapperXML
	{
		private LayerMem m_LayerMem;

		public LayerMemMapperXML(LayerMem layermem,AsposeXmlHelper xmlHelper):base(layermem.LayerMem_Mem, xmlHelper)
		{
			m_LayerMem = layermem;
		}		

		/// <summary>
		/// Fills the key func.
		/// </summary>
		protected override void FillKeyFunc()
		{
			// The element tag comes from XmlTagV11, while both attribute names are constants on
			// LayerMem itself.
			base.Key_Func_Add(XmlTagV11.LAYER_MEMBER, new KeyFunc(this, Aspose.Diagram.LayerMem.ATTRIBUTE_LAYER_MEMBER_UF), new KeyFunc(this, Aspose.Diagram.LayerMem.ATTRIBUTE_LAYER_MEMBER_V_TYPE));
		}

		protected override void ReadAttributes()
		{
			m_LayerMem.Del = m_XmlHelper.Read_Boolean(XmlTagV11.DEL, m_LayerMem.Del);
		}

		protected override void SaveAttributes()
		{
			m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.DEL, m_LayerMem.Del);
		}

		/// <summary>
		/// Loads the layer member.
		/// </summary>
		public void LoadLayerMember()
		{
			base.LoadConstant(m_LayerMem.LayerMember);
		}

		/// <summary>
		/// Saves the layer member.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveLayerMember(string element)
		{
			base.SaveConstant(element, m_LayerMem.LayerMember);
		}
	}
}
