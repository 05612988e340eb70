namespace Aspose.Diagram
{
	/// <summary>
	/// Only information on <see cref="LineTo">LineTo</see> Section elements is loaded, if any.
	/// Access the <see cref="LineTo">LineTo</see> element from the loaded <see cref="Section">Section</see> element collection or <see cref="Sections">Sections</see> element collection of the loaded
	/// <see cref="Shape">Shape</see> object instance.
	/// </summary>
	internal class LineToMapperXML : ir
	{
		/// <summary>
		/// The segment model object that the X and Y cells and the IX and Del attributes are read
		/// into and written from.
		/// </summary>
		private LineTo m_LineTo;
		
		public LineToMapperXML(LineTo lineto, asw xmlHelper)
			:base(lineto.vto(), xmlHelper)
		{
			m_LineTo = lineto;
		}
		
		protected override void FillKeyFunc()
		{
			amp tree = usc();
			// The element name on the left selects the X load and save handlers; the next entry
			// does the same for Y.
			tree.lro(bcd.pjn(197527362), new bbh[] {new bbh(this, bcd.pjn(197527370)), new bbh(this, bcd.pjn(197527390))});
			tree.lro(bcd.pjn(197527394), new bbh[] {new bbh(this, bcd.pjn(197527402)), new bbh(this, bcd.pjn(197527422))});
		}
		
		protected override void ReadAttributes()
		{
			// IX and Del keep their current values as fallbacks when the attributes are absent.
			m_LineTo.IX = usa().sgb(bcd.pjn(197532343), m_LineTo.IX);
			m_LineTo.Del = usa().sgb(bcd.pjn(197532380), m_LineTo.Del);
		}

		protected override void SaveAttributes()
		{
			// Writes IX before Del, matching the order used in ReadAttributes.
			usb().uuh(bcd.pjn(197532343), m_LineTo.IX);
			usb().uuh(bcd.pjn(197532380), m_LineTo.Del);
		}

		#region Scalar Values Load
		/// <summary>
		/// Loads X element
		/// </summary>
		public void LoadX()
		{
			LoadSRC(m_LineTo.X);
		}
		/// <summary>
		/// Loads Y element
		/// </summary>
		public void LoadY()
		{
			LoadSRC(m_LineTo.Y);
		}


		#endregion Scalar Values Load

		#region Scalar Values Save
		/// <summary>
		/// Saves X element
		/// </summary>
		public void SaveX(string element)
		{
			SaveSRC(element, m_LineTo.X);
		}
		/// <summary>
		/// Saves Y element
		/// </summary>
		public void SaveY(string element)
		{
			SaveSRC(element, m_LineTo.Y);
		}

		#endregion Scalar Values Save
	}
}
