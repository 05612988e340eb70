namespace Aspose.Diagram
{
	/// <summary>
	/// Only information on <see cref="NURBSTo">NURBSTo</see> Section elements is loaded, if any.
	/// Access the <see cref="NURBSTo">NURBSTo</see> element from the loaded <see cref="Section">Section</see> element collection or <see cref="Sections">Sections</see> element collection of the loaded
	/// <see cref="Shape">Shape</see> object instance.
	/// </summary>
	internal class NURBSToMapperXML : ir
	{
		/// <summary>
		/// The NURBS segment model object whose X, Y and A to E cells and attributes are mapped
		/// here.
		/// </summary>
		private NURBSTo m_NURBSTo;
		
		public NURBSToMapperXML(NURBSTo nurbsto, asw xmlHelper)
			:base(nurbsto.vto(), xmlHelper)
		{
			m_NURBSTo = nurbsto;
		}
		
		protected override void FillKeyFunc()
		{
			amp tree = usc();
			// The X and Y rows match those in the LineTo and MoveTo mappers; the rows after them
			// add A to E.
			tree.lro(bcd.pjn(197527362), new bbh[] {new bbh(this, bcd.pjn(197527370)), new bbh(this, bcd.pjn(197527390))});
			tree.lro(bcd.pjn(197527394), new bbh[] {new bbh(this, bcd.pjn(197527402)), new bbh(this, bcd.pjn(197527422))});
			tree.lro(bcd.pjn(197526564), new bbh[] {new bbh(this, bcd.pjn(197526572)), new bbh(this, bcd.pjn(197526576))});
			tree.lro(bcd.pjn(197537809), new bbh[] {new bbh(this, bcd.pjn(197541018)), new bbh(this, bcd.pjn(197541038))});
			tree.lro(bcd.pjn(197529561), new bbh[] {new bbh(this, bcd.pjn(197541042)), new bbh(this, bcd.pjn(197541062))});
			tree.lro(bcd.pjn(197525993), new bbh[] {new bbh(this, bcd.pjn(197541066)), new bbh(this, bcd.pjn(197541086))});
			// An element missing from this table is neither loaded nor saved.
			tree.lro(bcd.pjn(197541639), new bbh[] {new bbh(this, bcd.pjn(197600194)), new bbh(this, bcd.pjn(197600214))});
		}
		
		protected override void ReadAttributes()
		{
			// IX and Del fall back to the current values when the attributes are missing.
			m_NURBSTo.IX = usa().sgb(bcd.pjn(197532343), m_NURBSTo.IX);
			m_NURBSTo.Del = usa().sgb(bcd.pjn(197532380), m_NURBSTo.Del);
		}

		protected override void SaveAttributes()
		{
			// IX is written before Del, in the same order as ReadAttributes.
			usb().uuh(bcd.pjn(197532343), m_NURBSTo.IX);
			usb().uuh(bcd.pjn(197532380), m_NURBSTo.Del);
		}

		#region Scalar Values Load
		/// <summary>
		/// Loads X element
		/// </summary>
		public void LoadX()
		{
			LoadSRC(m_NURBSTo.X);
		}
		/// <summary>
		/// Loads Y element
		/// </summary>
		public void LoadY()
		{
			LoadSRC(m_NURBSTo.Y);
		}
		/// <summary>
		/// Loads A element
		/// </summary>
		public void LoadA()
		{
			// A to E are plain cells loaded by LoadSRC, with no enum conversion.
			LoadSRC(m_NURBSTo.A);
		}
		/// <summary>
		/// Loads B element
		/// </summary>
		public void LoadB()
		{
			LoadSRC(m_NURBSTo.B);
		}
		/// <summary>
		/// Loads C element
		/// </summary>
		public void LoadC()
		{
			LoadSRC(m_NURBSTo.C);
		}
		/// <summary>
		/// Loads D element
		/// </summary>
		public void LoadD()
		{
			LoadSRC(m_NURBSTo.D);
		}
		/// <summary>
		/// Loads E element
		/// </summary>
		public void LoadE()
		{
			LoadSRC(m_NURBSTo.E);
		}


		#endregion Scalar Values Load

		#region Scalar Values Save
		/// <summary>
		/// Saves X element
		/// </summary>
		public void SaveX(string element)
		{
			SaveSRC(element, m_NURBSTo.X);
		}
		/// <summary>
		/// Saves Y element
		/// </summary>
		public void SaveY(string element)
		{
			SaveSRC(element, m_NURBSTo.Y);
		}
		/// <summary>
		/// Saves A element
		/// </summary>
		public void SaveA(string element)
		{
			SaveSRC(element, m_NURBSTo.A);
		}
		/// <summary>
		/// Saves B element
		/// </summary>
		public void SaveB(string element)
		{
			SaveSRC(element, m_NURBSTo.B);
		}
		/// <summary>
		/// Saves C element
		/// </summary>
		public void SaveC(string element)
		{
			SaveSRC(element, m_NURBSTo.C);
		}
		/// <summary>
		/// Saves D element
		/// </summary>
		public void SaveD(string element)
		{
			SaveSRC(element, m_NURBSTo.D);
		}
		/// <summary>
		/// Saves E element
		/// </summary>
		public void SaveE(string element)
		{
			SaveSRC(element, m_NURBSTo.E);
		}

		#endregion Scalar Values Save
	}
}
