using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// Mapper from/to XML to the following type: {@link SplineStart}
	/// </summary>	  	
	internal  class SplineStartMapperXML : MapperXML
	{
		#region Variable
		/// <summary>
		/// The mapped spline start is only filled in place here, so callers keep the same
		/// SplineStart they passed in.
		/// </summary>
		private SplineStart m_SplineStart;
		#endregion

		#region Constructor

		/// <summary>  
		/// Constructor 
		/// </summary>
		/// <param name="splinestart">Mapped object {@link SplineStart}.</param>
		/// <param name="xmlHelper">XML object for serialization.</param>
		public SplineStartMapperXML(SplineStart splinestart, XmlHelper xmlHelper) : base(splinestart.GetUnit(), xmlHelper)
		{
			m_SplineStart = splinestart;
		}
		#endregion

		#region Methods

		#region Read/Write methods   
		/// <summary>  
		/// Fills the map initialization with corresponded methods. 
		/// </summary>
		protected override void FillKeyFunc()
		{    
			// Beyond the knot's X, Y and A, a spline start also has B, C and D; B and C share one
			// content type and D has its own.
			GetKeys().AddKey("SplineStart_XYAType_1_6", new SubKey[]
			{
				new SubKey(this, "X"),
				new SubKey(this, "SplineStart")
			});

			GetKeys().AddKey("SplineStart_XYAType_1_15", new SubKey[]
			{
				new SubKey(this, "Y"),
				new SubKey(this, "SplineStart")
			});

			GetKeys().AddKey("SplineStart_XAType_1_0", new SubKey[]
			{
				new SubKey(this, "A"),
				new SubKey(this, "SplineStart")
			});

			// B and C are told apart only by the element name in the sub-key, since both keys use
			// the same type.
			GetKeys().AddKey("SplineStart_BCType_1_0", new SubKey[]
			{
				new SubKey(this, "B"),
				new SubKey(this, "SplineStart")
			});

			GetKeys().AddKey("SplineStart_BCType_1_1", new SubKey[]
			{
				new SubKey(this, "C"),
				new SubKey(this, "SplineStart")
			});

			GetKeys().AddKey("SplineStart_DType_1_0", new SubKey[]
			{
				new SubKey(this, "D"),
				new SubKey(this, "SplineStart")
			});
		}
		/// <summary>  
		/// Reads and sets element's attributes.
		/// </summary>
		protected override void ReadAttributes()
		{    
			// A missing IX or Del attribute keeps the value already set on the object.
			m_SplineStart.IX = XmlHelper.GetAttributeInt("IX", m_SplineStart.IX);
			m_SplineStart.Del = XmlHelper.GetAttributeInt("Del", m_SplineStart.Del);
		}
		/// <summary>  
		/// Writes element's attributes.
		/// </summary>
		protected override void SaveAttributes()
		{
			XmlHelper.WriteAttribute("IX", m_SplineStart.IX);
			XmlHelper.WriteAttribute("Del", m_SplineStart.Del);
		}
		#endregion	
   
		#region Element's mapping methods  
		/// <summary>
		/// Load value &lt;X&gt;. 
		/// </summary>
		public void LoadX()
		{
			ReadContentOfXYAType1(m_SplineStart.X);
		}
		/// <summary>
		/// Load value &lt;Y&gt;. 
		/// </summary>
		public void LoadY()
		{
			ReadContentOfXYAType1(m_SplineStart.Y);
		}
		/// <summary>
		/// Load value &lt;A&gt;. 
		/// </summary>
		public void LoadA()
		{
			ReadContentOfXAType1(m_SplineStart.A);
		}
		/// <summary>
		/// Load value &lt;B&gt;. 
		/// </summary>
		public void LoadB()
		{
			// B and C are read and written by the same routine, so changing its parsing affects
			// both.
			ReadContentOfBCType1(m_SplineStart.B);
		}
		/// <summary>
		/// Load value &lt;C&gt;. 
		/// </summary>
		public void LoadC()
		{
			ReadContentOfBCType1(m_SplineStart.C);
		}
		/// <summary>
		/// Load value &lt;D&gt;. 
		/// </summary>
		public void LoadD()
		{
			ReadContentOfDType1(m_SplineStart.D);
		}
		/// <summary>
		/// Save value &lt;X&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveX(string element)
		{
			WriteContentOfXYAType1(element, m_SplineStart.X);
		}
		/// <summary>
		/// Save value &lt;Y&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveY(string element)
		{
			WriteContentOfXYAType1(element, m_SplineStart.Y);
		}
		/// <summary>
		/// Save value &lt;A&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveA(string element)
		{
			WriteContentOfXAType1(element, m_SplineStart.A);
		}
		/// <summary>
		/// Save value &lt;B&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveB(string element)
		{
			WriteContentOfBCType1(element, m_SplineStart.B);
		}
		/// <summary>
		/// Save value &lt;C&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveC(string element)
		{
			WriteContentOfBCType1(element, m_SplineStart.C);
		}
		/// <summary>
		/// Save value &lt;D&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveD(string element)
		{
			WriteContentOfDType1(element, m_SplineStart.D);
		}
		#endregion
		#endregion
	}
}
