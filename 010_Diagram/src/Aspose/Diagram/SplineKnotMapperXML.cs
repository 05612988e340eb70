using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// Mapper from/to XML to the following type: {@link SplineKnot}
	/// </summary>	  	
	internal  class SplineKnotMapperXML : MapperXML
	{
		#region Variable
		/// <summary>
		/// The mapped knot is only filled in place here, so callers keep the same SplineKnot they
		/// passed in.
		/// </summary>
		private SplineKnot m_SplineKnot;
		#endregion

		#region Constructor

		/// <summary>  
		/// Constructor 
		/// </summary>
		/// <param name="splineknot">Mapped object {@link SplineKnot}.</param>
		/// <param name="xmlHelper">XML object for serialization.</param>
		public SplineKnotMapperXML(SplineKnot splineknot, XmlHelper xmlHelper) : base(splineknot.GetUnit(), xmlHelper)
		{
			m_SplineKnot = splineknot;
		}
		#endregion

		#region Methods

		#region Read/Write methods   
		/// <summary>  
		/// Fills the map initialization with corresponded methods. 
		/// </summary>
		protected override void FillKeyFunc()
		{    
			// X and Y share one content type and A uses another; the keys differ only by the
			// suffix after the type name, while the element name in the sub-key decides which Load
			// or Save method runs.
			GetKeys().AddKey("SplineKnot_XYAType_1_6", new SubKey[]
			{
				new SubKey(this, "X"),
				new SubKey(this, "SplineKnot")
			});

			GetKeys().AddKey("SplineKnot_XYAType_1_15", new SubKey[]
			{
				new SubKey(this, "Y"),
				new SubKey(this, "SplineKnot")
			});

			GetKeys().AddKey("SplineKnot_XAType_1_0", new SubKey[]
			{
				new SubKey(this, "A"),
				new SubKey(this, "SplineKnot")
			});
		}
		/// <summary>  
		/// Reads and sets element's attributes.
		/// </summary>
		protected override void ReadAttributes()
		{    
			// IX and Del fall back to their current values when the attribute is absent from the
			// file.
			m_SplineKnot.IX = XmlHelper.GetAttributeInt("IX", m_SplineKnot.IX);
			m_SplineKnot.Del = XmlHelper.GetAttributeInt("Del", m_SplineKnot.Del);
		}
		/// <summary>  
		/// Writes element's attributes.
		/// </summary>
		protected override void SaveAttributes()
		{
			XmlHelper.WriteAttribute("IX", m_SplineKnot.IX);
			XmlHelper.WriteAttribute("Del", m_SplineKnot.Del);
		}
		#endregion	
   
		#region Element's mapping methods  
		/// <summary>
		/// Load value &lt;X&gt;. 
		/// </summary>
		public void LoadX()
		{
			// X and Y are read by the same routine, so any change to how one is parsed applies to
			// both.
			ReadContentOfXYAType1(m_SplineKnot.X);
		}
		/// <summary>
		/// Load value &lt;Y&gt;. 
		/// </summary>
		public void LoadY()
		{
			ReadContentOfXYAType1(m_SplineKnot.Y);
		}
		/// <summary>
		/// Load value &lt;A&gt;. 
		/// </summary>
		public void LoadA()
		{
			ReadContentOfXAType1(m_SplineKnot.A);
		}
		/// <summary>
		/// Save value &lt;X&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveX(string element)
		{
			WriteContentOfXYAType1(element, m_SplineKnot.X);
		}
		/// <summary>
		/// Save value &lt;Y&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveY(string element)
		{
			WriteContentOfXYAType1(element, m_SplineKnot.Y);
		}
		/// <summary>
		/// Save value &lt;A&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveA(string element)
		{
			WriteContentOfXAType1(element, m_SplineKnot.A);
		}
		#endregion
		#endregion
	}
}
