namespace Aspose.Diagram
{
	/// <summary>
	/// Maps an infinite line's X, Y, A and B quantities along with its IX and Del attributes.
	/// </summary>
	internal class InfiniteLineMapperXML:ArrayMapperXML
	{
		private InfiniteLine m_InfiniteLine;

		public InfiniteLineMapperXML(InfiniteLine infiniteline,AsposeXmlHelper xmlHelper):base(infiniteline.InfiniteLine_Mem, xmlHelper)
		{
			m_InfiniteLine = infiniteline;
		}

		/// <summary>
		/// Fills the key func.
		/// </summary>
		protected override void FillKeyFunc()
		{
			// The keys are quantity type names rather than XML tags, and each one carries a value
			// function and a unit code function.
			base.Key_Func_Add(QuantityType.X.Name, new KeyFunc(this, XmlTagV11.X_VALUE), new KeyFunc(this, XmlTagV11.X_UNIT_CODE));
			base.Key_Func_Add(QuantityType.Y.Name, new KeyFunc(this, XmlTagV11.Y_VALUE), new KeyFunc(this, XmlTagV11.Y_UNIT_CODE));
			base.Key_Func_Add(QuantityType.A.Name, new KeyFunc(this, XmlTagV11.A_VALUE), new KeyFunc(this, XmlTagV11.A_UNIT_CODE));
			base.Key_Func_Add(QuantityType.B.Name, new KeyFunc(this, XmlTagV11.B_VALUE), new KeyFunc(this, XmlTagV11.B_UNIT_CODE));
		}

		protected override void ReadAttributes()
		{
			// IX and Del fall back to their current values when the attribute is absent.
			m_InfiniteLine.IX = m_XmlHelper.Read_Int(XmlTagV11.IX, m_InfiniteLine.IX);
			m_InfiniteLine.Del = m_XmlHelper.Read_Boolean(XmlTagV11.DEL, m_InfiniteLine.Del);
		}

		protected override void SaveAttributes()
		{
			// Both attributes are written only when set, so absent attributes stay absent after a
			// round trip.
			m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.IX, m_InfiniteLine.IX);
			m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.DEL, m_InfiniteLine.Del);
		}

		/// <summary>
		/// Loads the x.
		/// </summary>
		public void LoadX()
		{
			base.LoadQuantity(m_InfiniteLine.X);
		}

		/// <summary>
		/// Loads the y.
		/// </summary>
		public void LoadY()
		{
			base.LoadQuantity(m_InfiniteLine.Y);
		}

		/// <summary>
		/// Loads as.
		/// </summary>
		public void LoadA()
		{
			base.LoadQuantity(m_InfiniteLine.A);
		}

		/// <summary>
		/// Loads the b.
		/// </summary>
		public void LoadB()
		{
			base.LoadQuantity(m_InfiniteLine.B);
		}

		/// <summary>
		/// Saves the x.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveX(string element)
		{
			base.SaveQuantity(element, m_InfiniteLine.X);
		}

		/// <summary>
		/// Saves the y.
		/// </summary>
		/// <param name="element">The element.</param>
        public void SaveY(string element)
		{
			base.SaveQuantity(element, m_InfiniteLine.Y);
		}

		/// <summary>
		/// Saves as.
		/// </summary>
		/// <param name="element">The element.</param>
        public void SaveA(string element)
		{
			base.SaveQuantity(element, m_InfiniteLine.A);
		}

		/// <summary>
		/// Saves the b.
		/// </summary>
		/// <param name="element">The element.</param>
        public void SaveB(string element)
		{
			base.SaveQuantity(element, m_InfiniteLine.B);
		}
	}
}
