namespace Aspose.Diagram
{
	/// <summary>
	/// Only information on <see cref="MoveTo">MoveTo</see> Section elements is loaded, if any.
	/// Access the <see cref="MoveTo">MoveTo</see> element from the loaded <see cref="Section">Section</see> element collection or <see cref="Sections">Sections</see> element collection of the loaded
	/// <see cref="Shape">Shape</see> object instance.
	/// </summary>
	internal class MoveToMapperXML : ir
	{
		/// <summary>
		/// The segment model object whose X, Y, IX and Del are mapped here.
		/// </summary>
		private MoveTo m_MoveTo;
		
		public MoveToMapperXML(MoveTo moveto, asw xmlHelper)
			:base(moveto.vto(), xmlHelper)
		{
			m_MoveTo = moveto;
		}

		protected override void FillKeyFunc()
		{
			amp tree = usc();
			// Uses the same X and Y element and handler names as the LineTo mapper.
			tree.lro(bcd.pjn(197527362), new bbh[] {new bbh(this, bcd.pjn(197527370)), new bbh(this, bcd.pjn(197527390))});
			tree.lro(bcd.pjn(197527394), new bbh[] {new bbh(this, bcd.pjn(197527402)), new bbh(this, bcd.pjn(197527422))});
		}
		
		protected override void ReadAttributes()
		{
			// IX and Del keep their current values when the attributes are absent.
			m_MoveTo.IX = usa().sgb(bcd.pjn(197532343), m_MoveTo.IX);
			m_MoveTo.Del = usa().sgb(bcd.pjn(197532380), m_MoveTo.Del);
		}

		protected override void SaveAttributes()
		{
			// IX is written before Del, in the same order as the read.
			usb().uuh(bcd.pjn(197532343), m_MoveTo.IX);
			usb().uuh(bcd.pjn(197532380), m_MoveTo.Del);
		}

		#region Scalar Values Load
		/// <summary>
		/// Loads X element
		/// </summary>
		public void LoadX()
		{
			LoadSRC(m_MoveTo.X);
		}
		/// <summary>
		/// Loads Y element
		/// </summary>
		public void LoadY()
		{
			LoadSRC(m_MoveTo.Y);
		}


		#endregion Scalar Values Load

		#region Scalar Values Save
		/// <summary>
		/// Saves X element
		/// </summary>
		public void SaveX(string element)
		{
			SaveSRC(element, m_MoveTo.X);
		}
		/// <summary>
		/// Saves Y element
		/// </summary>
		public void SaveY(string element)
		{
			SaveSRC(element, m_MoveTo.Y);
		}

		#endregion Scalar Values Save
	}
}
