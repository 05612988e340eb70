/*
 * Maps an ArcTo object's X, Y and A values and its IX and Del attributes to and from XML through
 * the MapperXML base, which is built on ArcToNode. Load methods pass one property to ObjectLoad,
 * and Save methods pass it with a caller-given element name to ObjectSave.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// Summary description for ArcToMapperXML.
	/// </summary>
	internal class ArcToMapperXML : MapperXML
	{
		/// <summary>
		/// The ArcTo whose properties the Load and Save methods read and write.
		/// </summary>
		private ArcTo m_ArcTo;

		public ArcToMapperXML(ArcTo arcto, AsposeXMLHelper xmlHelper):
			base(arcto.ArcToNode, xmlHelper)
		{
			m_ArcTo = arcto;
		}

		protected override void FillKeyFunc()
		{
			this.AddKeyFuncValue("Cell", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Row", new KeyFuncElement[]{new KeyFuncElement(this, "T"), new KeyFuncElement(this, "IX")});
			// X is registered with the U then V pair.
			this.AddKeyFuncValue("X", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
		}

		protected override void ReadAttributes()
		{
			// Reads IX then Del, replacing each with what GetElementValue returns for the name and
			// present value.
			m_ArcTo.IX = m_ObjHelper.GetElementValue("IX", m_ArcTo.IX);
			m_ArcTo.Del = m_ObjHelper.GetElementValue("Del", m_ArcTo.Del);
		}

		protected override void SaveAttributes()
		{
			m_Helper.AddAttr("IX", m_ArcTo.IX);
			m_Helper.AddAttr("Del", m_ArcTo.Del);
		}

		//ArcTo
		public void LoadX()
		{
			ObjectLoad(m_ArcTo.X);
		}
		public void LoadY()
		{
			ObjectLoad(m_ArcTo.Y);
		}
		public void LoadA()
		{
			ObjectLoad(m_ArcTo.A);
		}
		

		public void SaveX(string element)
		{
			// Each Save method writes its property under the element name passed by the caller.
			ObjectSave(element, m_ArcTo.X);
		}
		public void SaveY(string element)
		{
			ObjectSave(element, m_ArcTo.Y);
		}
		public void SaveA(string element)
		{
			ObjectSave(element, m_ArcTo.A);
		}
	}
}
