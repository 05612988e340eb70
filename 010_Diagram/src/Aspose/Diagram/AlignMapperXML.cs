/*
 * Maps an Align object's six alignment values and its Del attribute to and from XML through the
 * MapperXML base, which is built on AlignNode. FillKeyFunc gives each alignment element the same
 * pair of names. Load methods pass one property to ObjectLoad, and Save methods pass it to
 * ObjectSave with an element name chosen by the caller.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// Summary description for AlignMapperXML.
	/// </summary>
	internal class AlignMapperXML : MapperXML
	{
		/// <summary>
		/// The Align object whose properties every Load and Save method here reads or writes.
		/// </summary>
		private Align m_Align;

		public AlignMapperXML(Align align, AsposeXMLHelper xmlHelper):
			base(align.AlignNode, xmlHelper)
		{
			m_Align = align;
		}

		protected override void FillKeyFunc()
		{
			// Every entry uses the same two names, N then V; only the key name differs between the
			// six calls.
			this.AddKeyFuncValue("AlignRight", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("AlignCenter", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("AlignLeft", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("AlignTop", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("AlignMiddle", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("AlignBottom", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
		}

		protected override void ReadAttributes()
		{
			// Del is the only attribute this mapper reads; its present value is passed along with
			// the name, and the property is replaced by the result.
			m_Align.Del = m_ObjHelper.GetElementValue("Del", m_Align.Del);
		}

		protected override void SaveAttributes()
		{
			// Writes the single Del attribute, so saved output mirrors what ReadAttributes reads.
			m_Helper.AddAttr("Del", m_Align.Del);
		}

		//Align
		public void LoadAlignLeft()
		{
			// The six Load methods differ only in which Align property they hand to ObjectLoad.
			ObjectLoad(m_Align.AlignLeft);
		}
		public void LoadAlignCenter()
		{
			ObjectLoad(m_Align.AlignCenter);
		}
		public void LoadAlignRight()
		{
			ObjectLoad(m_Align.AlignRight);
		}
		public void LoadAlignTop()
		{
			ObjectLoad(m_Align.AlignTop);
		}
		public void LoadAlignMiddle()
		{
			ObjectLoad(m_Align.AlignMiddle);
		}
		public void LoadAlignBottom()
		{
			ObjectLoad(m_Align.AlignBottom);
		}
		

		public void SaveAlignLeft(string element)
		{
			// Each Save method writes its property under whatever element name the caller passes
			// in.
			ObjectSave(element, m_Align.AlignLeft);
		}
		public void SaveAlignCenter(string element)
		{
			ObjectSave(element, m_Align.AlignCenter);
		}
		public void SaveAlignRight(string element)
		{
			ObjectSave(element, m_Align.AlignRight);
		}
		public void SaveAlignTop(string element)
		{
			ObjectSave(element, m_Align.AlignTop);
		}
		public void SaveAlignMiddle(string element)
		{
			ObjectSave(element, m_Align.AlignMiddle);
		}
		public void SaveAlignBottom(string element)
		{
			ObjectSave(element, m_Align.AlignBottom);
		}
	}
}
