using System.Xml;
namespace Aspose.Diagram
{
	/// <summary>
	/// Maps a layer's cells, such as name, color, status and the visibility, print, active, lock,
	/// snap and glue flags, together with its IX and Del attributes.
	/// </summary>
	internal class LayerMapperXML:ArrayMapperXML
	{
		private Layer m_Layer;

		public LayerMapperXML(Layer layer,AsposeXmlHelper xmlHelper):base(layer.Layer_Mem, xmlHelper)
		{
			m_Layer = layer;
		}		

		/// <summary>
		/// Fills the key func.
		/// </summary>
		protected override void FillKeyFunc()
		{
			// Most keys pair a formula function with a value type function, but Status pairs a
			// formula with a value function and is read and written by hand.
			base.Key_Func_Add(XmlTagV11.CELL_NAME, new KeyFunc(this, XmlTagV11.CELL_NAME_UF), new KeyFunc(this, XmlTagV11.CELL_NAME_V_TYPE));
			base.Key_Func_Add(XmlTagV11.COLOR, new KeyFunc(this, XmlTagV11.COLOR_UF), new KeyFunc(this, XmlTagV11.COLOR_V_TYPE));
            base.Key_Func_Add(Aspose.Diagram.Layer.ELEMENT_STATUS, new KeyFunc(this, Aspose.Diagram.Layer.ATTRIBUTE_STATUS_UF), new KeyFunc(this, Aspose.Diagram.Layer.ELEMENT_STATUS_VALUE));
			base.Key_Func_Add(Layer.ELEMENT_VISIBLE, new KeyFunc(this, Layer.ATTRIBUTE_VISIBLE_UF), new KeyFunc(this, Layer.ATTRIBUTE_VISIBLE_V_TYPE));
            base.Key_Func_Add(Layer.ELEMENT_PRINT, new KeyFunc(this, Layer.ATTRIBUTE_PRINT_UF), new KeyFunc(this, Layer.ATTRIBUTE_PRINT_V_TYPE));
            base.Key_Func_Add(Layer.ELEMENT_ACTIVE, new KeyFunc(this, Layer.ATTRIBUTE_ACTIVE_UF), new KeyFunc(this, Layer.ATTRIBUTE_ACTIVE_V_TYPE));
            base.Key_Func_Add(Layer.ELEMENT_LOCK, new KeyFunc(this, Layer.ATTRIBUTE_LOCK_UF), new KeyFunc(this, Layer.ATTRIBUTE_LOCK_V_TYPE));
			base.Key_Func_Add(Layer.ELEMENT_SNAP, new KeyFunc(this, Layer.ATTRIBUTE_SNAP_UF), new KeyFunc(this, Layer.ATTRIBUTE_SNAP_V_TYPE));
			base.Key_Func_Add(Layer.ELEMENT_GLUE, new KeyFunc(this, Layer.ATTRIBUTE_GLUE_UF), new KeyFunc(this, Layer.ATTRIBUTE_GLUE_V_TYPE));
			base.Key_Func_Add(Layer.ELEMENT_NAME_UNIV, new KeyFunc(this, Layer.ATTRIBUTE_NAME_UNIV_UF), new KeyFunc(this, Layer.ATTRIBUTE_NAME_UNIV_V_TYPE));
			base.Key_Func_Add(Layer.ELEMENT_COLOR_TRANS, new KeyFunc(this, Layer.ATTRIBUTE_COLOR_TRANS_UF), new KeyFunc(this, Layer.ATTRIBUTE_COLOR_TRANS_V_TYPE));
        }

		protected override void ReadAttributes()
		{
			// IX and Del keep their current values when the attribute is absent.
			m_Layer.IX = m_XmlHelper.Read_Int(XmlTagV11.IX, m_Layer.IX);
			m_Layer.Del = m_XmlHelper.Read_Boolean(XmlTagV11.DEL, m_Layer.Del);
		}

		protected override void SaveAttributes()
		{
			m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.IX, m_Layer.IX);
			m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.DEL, m_Layer.Del);
		}

		/// <summary>
		/// Loads the name.
		/// </summary>
		public void LoadName()
		{
			// Each simple layer cell is loaded by the base constant reader, whose target must
			// match the key registered for that cell.
			base.LoadConstant(m_Layer.Name);
		}
		
		/// <summary>
		/// Loads the color.
		/// </summary>
		public void LoadColor()
		{
			base.LoadConstant(m_Layer.Color);
		}

        /// <summary>
        /// Loads the status.
        /// </summary>
        public void LoadStatus()
        {
            // The formula is read first, and the value read after it is then stored inverted.
            base.LoadConstant(m_Layer.Status.Ufe);
            // The value in the file is the opposite of Status.Value: False in the XML becomes True
            // in the model, and anything else becomes False.
            m_Layer.Status.Value = ((m_XmlHelper.Read_BOOL() == BOOL.False) ? BOOL.True : BOOL.False);
        }

		/// <summary>
		/// Loads the visible.
		/// </summary>
		public void LoadVisible()
		{
			base.LoadConstant(m_Layer.Visible);
		}

		/// <summary>
		/// Loads the print.
		/// </summary>
		public void LoadPrint()
		{
			base.LoadConstant(m_Layer.Print);
		}

		/// <summary>
		/// Loads the active.
		/// </summary>
		public void LoadActive()
		{
			base.LoadConstant(m_Layer.Active);
		}

		/// <summary>
		/// Loads the lock.
		/// </summary>
		public void LoadLock()
		{
			base.LoadConstant(m_Layer.Lock);
		}

		/// <summary>
		/// Loads the snap.
		/// </summary>
		public void LoadSnap()
		{
			base.LoadConstant(m_Layer.Snap);
		}

		/// <summary>
		/// Loads the glue.
		/// </summary>
		public void LoadGlue()
		{
			base.LoadConstant(m_Layer.Glue);
		}

		/// <summary>
		/// Loads the name univ.
		/// </summary>
		public void LoadNameUniv()
		{
			base.LoadConstant(m_Layer.NameUniv);
		}

		/// <summary>
		/// Loads the color trans.
		/// </summary>
		public void LoadColorTrans()
		{
			base.LoadConstant(m_Layer.ColorTrans);
		}

		/// <summary>
		/// Saves the name.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveName(string element)
		{
			base.SaveConstant(element, m_Layer.Name);
		}

		/// <summary>
		/// Saves the color.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveColor(string element)
		{
			base.SaveConstant(element, m_Layer.Color);
		}

        /// <summary>
        /// Saves the status.
        /// </summary>
        /// <param name="element">The element.</param>
        public void SaveStatus(string element)
        {
            // A Status left at its default is not written, which matches the way the other
            // constants are skipped.
            if (m_Layer.Status.IsDefault)
                return;

            // The formula is written before the value, mirroring the order in LoadStatus.
            m_XmlWriter.Write_Start_Element(element, XmlNodeType.None);
            SaveUfe(m_Layer.Status.Ufe);

            // The value is inverted again on write so that load and save round-trip: a model value
            // of False is written as True.
            m_XmlWriter.Write_Value((m_Layer.Status.Value == BOOL.False) ? BOOL.True : BOOL.False);
            m_XmlWriter.Write_End_Element();
        }
		/// <summary>
		/// Saves the visible.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveVisible(string element)
		{
			base.SaveConstant(element, m_Layer.Visible);
		}

		/// <summary>
		/// Saves the print.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SavePrint(string element)
		{
			base.SaveConstant(element, m_Layer.Print);
		}

		/// <summary>
		/// Saves the active.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveActive(string element)
		{
			base.SaveConstant(element, m_Layer.Active);
		}

		/// <summary>
		/// Saves the lock.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveLock(string element)
		{
			base.SaveConstant(element, m_Layer.Lock);
		}

		/// <summary>
		/// Saves the snap.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveSnap(string element)
		{
			base.SaveConstant(element, m_Layer.Snap);
		}

		/// <summary>
		/// Saves the glue.
		/// </summary>
        /// <param name="element">The element.</param>
		public void SaveGlue(string element)
		{
			base.SaveConstant(element, m_Layer.Glue);
		}

		/// <summary>
		/// Saves the name univ.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveNameUniv(string element)
		{
			base.SaveConstant(element, m_Layer.NameUniv);
		}

		/// <summary>
		/// Saves the color trans.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveColorTrans(string element)
		{
			base.SaveConstant(element, m_Layer.ColorTrans);
		}
	}
}
