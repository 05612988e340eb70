/*
 * Maps a ConnectionABCD object to and from XML through the MapperXML base, which is built on
 * ConnectionABCDNode. The object has X, Y, A, B, C and D values plus IX, Name, NameU, ID and Del
 * attributes. FillKeyFunc registers key names with pairs of KeyFuncElement names. ReadAttributes
 * and SaveAttributes move the five attributes in the same order. Each Load method passes one
 * property to ObjectLoad, and each Save method passes it to ObjectSave with an element name given
 * by the caller.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// Summary description for ConnectionABCDMapperXML.
	/// </summary>
	internal class ConnectionABCDMapperXML : MapperXML
	{
		/// <summary>
		/// The ConnectionABCD whose properties are read and written; its ConnectionABCDNode backs
		/// the base mapper.
		/// </summary>
		private ConnectionABCD m_ConnectionABCD;

		public ConnectionABCDMapperXML(ConnectionABCD connectionabcd, AsposeXMLHelper xmlHelper):
			base(connectionabcd.ConnectionABCDNode, xmlHelper)
		{
			m_ConnectionABCD = connectionabcd;
		}

		protected override void FillKeyFunc()
		{
			// Cell and Row take the N/V and T/IX pairs, matching the other mappers in this
			// namespace.
			this.AddKeyFuncValue("Cell", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Row", new KeyFuncElement[]{new KeyFuncElement(this, "T"), new KeyFuncElement(this, "IX")});
			// A, B, C and D all share the U then V pair.
			this.AddKeyFuncValue("A", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("B", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("C", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("D", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
		}

		protected override void ReadAttributes()
		{
			// Reads IX, Name, NameU, ID and Del in turn, each replaced by what GetElementValue
			// returns for its name and present value.
			m_ConnectionABCD.IX = m_ObjHelper.GetElementValue("IX", m_ConnectionABCD.IX);
			m_ConnectionABCD.Name = m_ObjHelper.GetElementValue("Name", m_ConnectionABCD.Name);
			m_ConnectionABCD.NameU = m_ObjHelper.GetElementValue("NameU", m_ConnectionABCD.NameU);
			m_ConnectionABCD.ID = m_ObjHelper.GetElementValue("ID", m_ConnectionABCD.ID);
			m_ConnectionABCD.Del = m_ObjHelper.GetElementValue("Del", m_ConnectionABCD.Del);
		}

		protected override void SaveAttributes()
		{
			// Writes the five attributes in the same order ReadAttributes reads them.
			m_Helper.AddAttr("IX", m_ConnectionABCD.IX);
			m_Helper.AddAttr("Name", m_ConnectionABCD.Name);
			m_Helper.AddAttr("NameU", m_ConnectionABCD.NameU);
			m_Helper.AddAttr("ID", m_ConnectionABCD.ID);
			m_Helper.AddAttr("Del", m_ConnectionABCD.Del);
		}

		//ConnectionABCD
		public void LoadX()
		{
			// Each Load method passes one ConnectionABCD property object to ObjectLoad and does
			// nothing more.
			ObjectLoad(m_ConnectionABCD.X);
		}
		public void LoadY()
		{
			ObjectLoad(m_ConnectionABCD.Y);
		}
		public void LoadA()
		{
			// A through D load the same way as X and Y.
			ObjectLoad(m_ConnectionABCD.A);
		}
		public void LoadB()
		{
			ObjectLoad(m_ConnectionABCD.B);
		}
		public void LoadC()
		{
			ObjectLoad(m_ConnectionABCD.C);
		}
		public void LoadD()
		{
			ObjectLoad(m_ConnectionABCD.D);
		}
		

		public void SaveX(string element)
		{
			// Each Save method writes its property through ObjectSave under the element name the
			// caller passes.
			ObjectSave(element, m_ConnectionABCD.X);
		}
		public void SaveY(string element)
		{
			ObjectSave(element, m_ConnectionABCD.Y);
		}
		public void SaveA(string element)
		{
			// A through D are saved the same way as X and Y, one property per call.
			ObjectSave(element, m_ConnectionABCD.A);
		}
		public void SaveB(string element)
		{
			ObjectSave(element, m_ConnectionABCD.B);
		}
		public void SaveC(string element)
		{
			ObjectSave(element, m_ConnectionABCD.C);
		}
		public void SaveD(string element)
		{
			ObjectSave(element, m_ConnectionABCD.D);
		}
	}
}
