/*
 * Maps an Act object to and from XML through the MapperXML base, which is built on the Act's
 * ActNode and the shared AsposeXMLHelper. FillKeyFunc registers, for each element name, an array
 * of KeyFuncElement names bound to this mapper. ReadAttributes and SaveAttributes move the five
 * attribute values IX, Name, NameU, ID and Del. Each Load and Save method hands one Act property
 * to the base's ObjectLoad or ObjectSave. Save methods take the element name from their caller, so
 * the written tag is chosen outside this class.
 */
using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// Summary description for ActMapperXML.
	/// </summary>
	internal class ActMapperXML : MapperXML
	{
		/// <summary>
		/// The Act whose properties every method here reads or writes; its ActNode is the node
		/// passed to the base constructor.
		/// </summary>
		private Act m_Act;

		public ActMapperXML(Act act, AsposeXMLHelper xmlHelper):
			base(act.ActNode, xmlHelper)
		{
			m_Act = act;
		}

		protected override void FillKeyFunc()
		{
			// Each call registers a key name with an array of KeyFuncElement objects, each bound
			// to this mapper and given one name; every entry in this method carries exactly two
			// names.
			this.AddKeyFuncValue("Msg", new KeyFuncElement[]{new KeyFuncElement(this, "MenuString"), new KeyFuncElement(this, "Help")});
			this.AddKeyFuncValue("Text", new KeyFuncElement[]{new KeyFuncElement(this, "StrLocal"), new KeyFuncElement(this, "LabelU")});
			this.AddKeyFuncValue("Cell", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Section", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "U")});
			this.AddKeyFuncValue("Row", new KeyFuncElement[]{new KeyFuncElement(this, "T"), new KeyFuncElement(this, "IX")});
			this.AddKeyFuncValue("Type", new KeyFuncElement[]{new KeyFuncElement(this, "Attribute?"), new KeyFuncElement(this, "Sections?")});
			this.AddKeyFuncValue("Node", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "U")});			
			this.AddKeyFuncValue("Connection", new KeyFuncElement[]{new KeyFuncElement(this, "X"), new KeyFuncElement(this, "Y")});			
			this.AddKeyFuncValue("Ellipse", new KeyFuncElement[]{new KeyFuncElement(this, "X"), new KeyFuncElement(this, "Y")});
			this.AddKeyFuncValue("PageSheet", new KeyFuncElement[]{new KeyFuncElement(this, "Cells"), new KeyFuncElement(this, "Sections")});
		}

		protected override void ReadAttributes()
		{
			// Each property is given what GetElementValue returns for the attribute name, with the
			// property's present value passed in alongside that name.
			m_Act.IX = m_ObjHelper.GetElementValue("IX", m_Act.IX);
			m_Act.Name = m_ObjHelper.GetElementValue("Name", m_Act.Name);
			m_Act.NameU = m_ObjHelper.GetElementValue("NameU", m_Act.NameU);
			m_Act.ID = m_ObjHelper.GetElementValue("ID", m_Act.ID);
			m_Act.Del = m_ObjHelper.GetElementValue("Del", m_Act.Del);
		}

		protected override void SaveAttributes()
		{
			// Attributes are added in the same order they are read in ReadAttributes: IX, Name,
			// NameU, ID, then Del.
			m_Helper.AddAttr("IX", m_Act.IX);
			m_Helper.AddAttr("Name", m_Act.Name);
			m_Helper.AddAttr("NameU", m_Act.NameU);
			m_Helper.AddAttr("ID", m_Act.ID);
			m_Helper.AddAttr("Del", m_Act.Del);
		}

		//Acts
		public void LoadMenu()
		{
			// The Load methods take no argument and differ only in which Act property object they
			// pass to ObjectLoad.
			ObjectLoad(m_Act.Menu);
		}
		public void LoadAction()
		{
			ObjectLoad(m_Act.Action);
		}
		public void LoadChecked()
		{
			ObjectLoad(m_Act.Checked);
		}
		public void LoadDisabled()
		{
			ObjectLoad(m_Act.Disabled);
		}
		public void LoadReadOnly()
		{
			ObjectLoad(m_Act.ReadOnly);
		}
		public void LoadInvisible()
		{
			ObjectLoad(m_Act.Invisible);
		}
		public void LoadBeginGroup()
		{
			ObjectLoad(m_Act.BeginGroup);
		}
		public void LoadTagName()
		{
			ObjectLoad(m_Act.TagName);
		}
		public void LoadButtonFace()
		{
			ObjectLoad(m_Act.ButtonFace);
		}
		public void LoadSortKey()
		{
			ObjectLoad(m_Act.SortKey);
		}
		
		public void SaveMenu(string element)
		{
			// Each Save method writes its property through ObjectSave under the element name the
			// caller supplies.
			ObjectSave(element, m_Act.Menu);
		}
		public void SaveAction(string element)
		{
			ObjectSave(element, m_Act.Action);
		}
		public void SaveChecked(string element)
		{
			ObjectSave(element, m_Act.Checked);
		}
		public void SaveDisabled(string element)
		{
			ObjectSave(element, m_Act.Disabled);
		}
		public void SaveReadOnly(string element)
		{
			ObjectSave(element, m_Act.ReadOnly);
		}
		public void SaveInvisible(string element)
		{
			ObjectSave(element, m_Act.Invisible);
		}
		public void SaveBeginGroup(string element)
		{
			ObjectSave(element, m_Act.BeginGroup);
		}
		public void SaveTagName(string element)
		{
			ObjectSave(element, m_Act.TagName);
		}
		public void SaveButtonFace(string element)
		{
			ObjectSave(element, m_Act.ButtonFace);
		}
		public void SaveSortKey(string element)
		{
			ObjectSave(element, m_Act.SortKey);
		}
	}
}
