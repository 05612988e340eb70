namespace Aspose.Diagram
{
	/// <summary>
	/// Only information on <see cref="Shape.Line">Line</see> Cell elements is loaded, if any.
	/// Access the <see cref="Shape.Line">Line</see> element from the loaded ShapeSheet
	/// object instance.
	/// </summary>
	internal class LineMapperXML : ir
	{
		/// <summary>
		/// The model object this mapper reads into and writes from; every Load and Save method acts
		/// on it.
		/// </summary>
		private Line m_Line;
		
		/// <summary>
		/// The base is bound to the line's node, so element lookups and writes happen under that
		/// node.
		/// </summary>
		public LineMapperXML(Line line, asw xmlHelper)
			:base(line.Node, xmlHelper)
		{
			m_Line = line;
		}
		
		protected override void FillKeyFunc()
		{
			amp tree = usc();
			// Each entry maps one element name to a pair of handlers: the first is used on load
			// and the second on save.
			tree.lro(bcd.pjn(197557565), new bbh[] {new bbh(this, bcd.pjn(197594457)), new bbh(this, bcd.pjn(197594189))});
			tree.lro(bcd.pjn(197557578), new bbh[] {new bbh(this, bcd.pjn(197594482)), new bbh(this, bcd.pjn(197594214))});
			tree.lro(bcd.pjn(197557594), new bbh[] {new bbh(this, bcd.pjn(197594254)), new bbh(this, bcd.pjn(197594226))});
			tree.lro(bcd.pjn(197557608), new bbh[] {new bbh(this, bcd.pjn(197594264)), new bbh(this, bcd.pjn(197593996))});
			tree.lro(bcd.pjn(197557627), new bbh[] {new bbh(this, bcd.pjn(197594295)), new bbh(this, bcd.pjn(197594011))});
			tree.lro(bcd.pjn(197557398), new bbh[] {new bbh(this, bcd.pjn(197594318)), new bbh(this, bcd.pjn(197594034))});
			tree.lro(bcd.pjn(197557415), new bbh[] {new bbh(this, bcd.pjn(197594331)), new bbh(this, bcd.pjn(197594063))});
			tree.lro(bcd.pjn(197557430), new bbh[] {new bbh(this, bcd.pjn(197594358)), new bbh(this, bcd.pjn(197594074))});
			tree.lro(bcd.pjn(197557432), new bbh[] {new bbh(this, bcd.pjn(197594116)), new bbh(this, bcd.pjn(197594088))});
			// An element name missing from this table has no handler, so it is neither loaded nor
			// saved by this mapper.
			tree.lro(bcd.pjn(197557461), new bbh[] {new bbh(this, bcd.pjn(197594141)), new bbh(this, bcd.pjn(197593857))});
		}
		
		protected override void ReadAttributes()
		{
			// The current Del value is passed as the fallback, so a missing attribute leaves the
			// model value unchanged.
			m_Line.Del = usa().sgb(bcd.pjn(197532380), m_Line.Del);
		}

		protected override void SaveAttributes()
		{
			// Writes the delete flag back under the same attribute name that ReadAttributes reads.
			usb().uuh(bcd.pjn(197532380), m_Line.Del);
		}

		#region Scalar Values Load
		/// <summary>
		/// Loads LineWeight element
		/// </summary>
		public void LoadLineWeight()
		{
			LoadSRC(m_Line.LineWeight);
		}
		/// <summary>
		/// Loads LineColor element
		/// </summary>
		public void LoadLineColor()
		{
			LoadSRC(m_Line.LineColor);
		}
		/// <summary>
		/// Loads LinePattern element
		/// </summary>
		public void LoadLinePattern()
		{
			LoadSRC(m_Line.LinePattern);
		}
		/// <summary>
		/// Loads Rounding element
		/// </summary>
		public void LoadRounding()
		{
			LoadSRC(m_Line.Rounding);
		}
		/// <summary>
		/// Loads EndArrowSize element
		/// </summary>
		public void LoadEndArrowSize()
		{
			// The shared cell fields are loaded before the value is read, and the value is then
			// cast to ArrowSizeValue.
			LoadSRC(m_Line.EndArrowSize.Ufe);
			// The cast does not check the range, so an integer outside the enum is kept as an
			// unnamed ArrowSizeValue.
			m_Line.EndArrowSize.Value = (ArrowSizeValue)usa().sgi();
		}
		/// <summary>
		/// Loads BeginArrow element
		/// </summary>
		public void LoadBeginArrow()
		{
			LoadSRC(m_Line.BeginArrow);
		}
		/// <summary>
		/// Loads EndArrow element
		/// </summary>
		public void LoadEndArrow()
		{
			LoadSRC(m_Line.EndArrow);
		}
		/// <summary>
		/// Loads LineCap element
		/// </summary>
		public void LoadLineCap()
		{
			LoadSRC(m_Line.LineCap);
		}
		/// <summary>
		/// Loads BeginArrowSize element
		/// </summary>
		public void LoadBeginArrowSize()
		{
			LoadSRC(m_Line.BeginArrowSize.Ufe);
			// Same order as LoadEndArrowSize: cell fields first, then the integer read is cast to
			// the enum.
			m_Line.BeginArrowSize.Value = (ArrowSizeValue)usa().sgi();
		}

        /// <summary>
        /// Loads LineColorTrans element
        /// </summary>
        public void LoadLineColorTrans()
        {
            LoadSRC(m_Line.LineColorTrans);
        }

		#endregion Scalar Values Load

		#region Scalar Values Save
		/// <summary>
		/// Saves LineWeight element
		/// </summary>
		public virtual void SaveLineWeight(string element)
		{
			SaveSRC(element, m_Line.LineWeight);
		}
		/// <summary>
		/// Saves LineColor element
		/// </summary>
		public virtual void SaveLineColor(string element)
		{
            // A themed colour is skipped, so no LineColor element is written for it.
            if(!m_Line.LineColor.IsThemed)
                SaveSRC(element, m_Line.LineColor);
		}
		/// <summary>
		/// Saves LinePattern element
		/// </summary>
		public virtual void SaveLinePattern(string element)
		{
			SaveSRC(element, m_Line.LinePattern);
		}
		/// <summary>
		/// Saves Rounding element
		/// </summary>
		public virtual void SaveRounding(string element)
		{
			SaveSRC(element, m_Line.Rounding);
		}
		/// <summary>
		/// Saves EndArrowSize element
		/// </summary>
		public virtual void SaveEndArrowSize(string element)
		{
			// The enum is written as its integer value, which LoadEndArrowSize casts back on
			// reading.
			SaveSRC(element, m_Line.EndArrowSize.Ufe, (int)m_Line.EndArrowSize.Value);
		}
		/// <summary>
		/// Saves BeginArrow element
		/// </summary>
		public virtual void SaveBeginArrow(string element)
		{
			SaveSRC(element, m_Line.BeginArrow);
		}
		/// <summary>
		/// Saves EndArrow element
		/// </summary>
		public virtual void SaveEndArrow(string element)
		{
			SaveSRC(element, m_Line.EndArrow);
		}
		/// <summary>
		/// Saves LineCap element
		/// </summary>
		public virtual void SaveLineCap(string element)
		{
			SaveSRC(element, m_Line.LineCap);
		}
		/// <summary>
		/// Saves BeginArrowSize element
		/// </summary>
		public virtual void SaveBeginArrowSize(string element)
		{
			// Mirrors SaveEndArrowSize; the integer written here is cast back in
			// LoadBeginArrowSize.
			SaveSRC(element, m_Line.BeginArrowSize.Ufe, (int)m_Line.BeginArrowSize.Value);
		}
        /// <summary>
        /// Saves LineColorTrans element
        /// </summary>
        public virtual void SaveLineColorTrans(string element)
        {
            SaveSRC(element, m_Line.LineColorTrans);
        }

		#endregion Scalar Values Save
	}
}
