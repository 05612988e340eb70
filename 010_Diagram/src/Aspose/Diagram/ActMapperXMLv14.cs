/*
 * Extends the Act mapping with a FlyoutChild value, which is registered as a key on IX and written
 * in an extra element after the base output.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// Summary description for ActMapperXMLv14.
	/// </summary>
	internal class ActMapperXMLv14 : ActMapperXML
	{
		/// <summary>
		/// Holds the same Act that the base class keeps in its own private field, which this class
		/// cannot reach.
		/// </summary>
		private Act m_Act; 

		public ActMapperXMLv14(Act act, AsposeXMLHelper xmlHelper): base(act, xmlHelper)
		{
			m_Act = act;
		}	

		protected override void FillKeyFunc()
		{
			base.FillKeyFunc ();
			this.AddKeyFuncValue("FlyoutChild", new KeyFuncElement[]{new KeyFuncElement(this, "IX")});		
		}

		public override void Save()
		{
			if(!m_Node.IsEmpty())
			{
				base.Save();
				// If FlyoutChild is not default, a second element is written with the node's name
				// under DRAWING. It repeats the attributes and then adds FlyoutChild.
				if(!m_Act.FlyoutChild.IsDefault)
				{
					m_Helper.StartElement(m_Node.Name, MapperXMLObjNamesEnum.DRAWING);
					SaveAttributes();
					SaveFlyoutChild("FlyoutChild");
					m_Helper.EndElement();
				}
			}
		}
		
		//Act
		public void LoadFlyoutChild()
		{
			ObjectLoad(m_Act.FlyoutChild);
		}
	
		public void SaveFlyoutChild(string element)
		{
			ObjectSave(element, m_Act.FlyoutChild, MapperXMLObjNamesEnum.DRAWING);
		}
	}
}
