/*
 * Maps an Annotation object's values and its IX and Del attributes to and from XML through the
 * MapperXML base, which is built on AnnotationNode. FillKeyFunc registers key names with pairs of
 * KeyFuncElement names. The N and V, U and V, and Handle and BasedOn pairs each appear for their
 * own group of keys. Each Load method passes one Annotation property to ObjectLoad, and each Save
 * method passes it to ObjectSave with an element name supplied by the caller.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// Summary description for AnnotationMapperXML.
	/// </summary>
	internal class AnnotationMapperXML : MapperXML
	{
		/// <summary>
		/// The Annotation whose properties are read and written here; its AnnotationNode backs the
		/// base mapper.
		/// </summary>
		private Annotation m_Annotation;

		public AnnotationMapperXML(Annotation annotation, AsposeXMLHelper xmlHelper):
			base(annotation.AnnotationNode, xmlHelper)
		{
			m_Annotation = annotation;
		}

		protected override void FillKeyFunc()
		{
			// Cell and Row use the same N/V and T/IX pairs as the other mappers in this namespace.
			this.AddKeyFuncValue("Cell", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Row", new KeyFuncElement[]{new KeyFuncElement(this, "T"), new KeyFuncElement(this, "IX")});
			// X and Y share the U then V pair.
			this.AddKeyFuncValue("X", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Y", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			// ReviewerID, MarkerIndex and LangID all share the Handle then BasedOn pair.
			this.AddKeyFuncValue("ReviewerID", new KeyFuncElement[]{new KeyFuncElement(this, "Handle"), new KeyFuncElement(this, "BasedOn")});
			this.AddKeyFuncValue("MarkerIndex", new KeyFuncElement[]{new KeyFuncElement(this, "Handle"), new KeyFuncElement(this, "BasedOn")});
			this.AddKeyFuncValue("LangID", new KeyFuncElement[]{new KeyFuncElement(this, "Handle"), new KeyFuncElement(this, "BasedOn")});		
		}

		protected override void ReadAttributes()
		{
			// IX is read before Del, and each property is replaced by what GetElementValue returns
			// for its name and present value.
			m_Annotation.IX = m_ObjHelper.GetElementValue("IX", m_Annotation.IX);
			m_Annotation.Del = m_ObjHelper.GetElementValue("Del", m_Annotation.Del);
		}

		protected override void SaveAttributes()
		{
			// Writes IX then Del, the same two attributes and order that ReadAttributes uses.
			m_Helper.AddAttr("IX", m_Annotation.IX);
			m_Helper.AddAttr("Del", m_Annotation.Del);
		}

		//Annotations
		public void LoadX()
		{
			// Each Load method passes a single Annotation property object to ObjectLoad and does
			// nothing else.
			ObjectLoad(m_Annotation.X);
		}
		public void LoadY()
		{
			ObjectLoad(m_Annotation.Y);
		}
		public void LoadReviewerID()
		{
			ObjectLoad(m_Annotation.ReviewerID);
		}
		public void LoadMarkerIndex()
		{
			ObjectLoad(m_Annotation.MarkerIndex);
		}
		public void LoadDate()
		{
			ObjectLoad(m_Annotation.Date);
		}
		public void LoadComment()
		{
			ObjectLoad(m_Annotation.Comment);
		}
		public void LoadLangID()
		{
			ObjectLoad(m_Annotation.LangID);
		}
		

		public void SaveX(string element)
		{
			// Each Save method writes one property through ObjectSave under the element name
			// chosen by the caller.
			ObjectSave(element, m_Annotation.X);
		}
		public void SaveY(string element)
		{
			ObjectSave(element, m_Annotation.Y);
		}
		public void SaveReviewerID(string element)
		{
			ObjectSave(element, m_Annotation.ReviewerID);
		}
		public void SaveMarkerIndex(string element)
		{
			ObjectSave(element, m_Annotation.MarkerIndex);
		}
		public void SaveDate(string element)
		{
			ObjectSave(element, m_Annotation.Date);
		}
		public void SaveComment(string element)
		{
			ObjectSave(element, m_Annotation.Comment);
		}
		public void SaveLangID(string element)
		{
			ObjectSave(element, m_Annotation.LangID);
		}
	}
}
