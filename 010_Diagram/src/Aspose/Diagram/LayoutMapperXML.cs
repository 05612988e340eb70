namespace Aspose.Diagram
{
	/// <summary>
	/// Maps a shape's and a connector's automatic layout cells and the Del attribute; newer format
	/// versions extend it through LayoutMapperXMLvx and LayoutMapperXMLv14.
	/// </summary>
	internal class LayoutMapperXML:ArrayMapperXML
	{
		private Layout m_Layout;

		public LayoutMapperXML(Layout layout,AsposeXmlHelper xmlHelper):base(layout.Layout_Mem, xmlHelper)
		{
			m_Layout = layout;
		}		

		/// <summary>
		/// Fills the key func.
		/// </summary>
		protected override void FillKeyFunc()
		{
			// The three permeable cells, split and splittable are registered with formula and
			// value type functions; the coded cells in between are registered with a formula
			// function and a value function, because their values are loaded as integers.
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_PERMEABLE_X, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PERMEABLE_X_UF), new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PERMEABLE_X_V_TYPE));
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_PERMEABLE_Y, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PERMEABLE_Y_UF), new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PERMEABLE_Y_V_TYPE));
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_PERMEABLE_PLACE, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PERMEABLE_PLACE_UF), new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PERMEABLE_PLACE_V_TYPE));
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_FIXED_CODE, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_FIXED_CODE_UF), new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_FIXED_CODE_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_PLOW_CODE, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PLOW_CODE_UF), new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PLOW_CODE_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_ROUTE_STYLE, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_ROUTE_STYLE_UF), new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_ROUTE_STYLE_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_CON_FIXED_CODE, new KeyFunc(this, XmlTagV11.LAYOUT_CON_FIXED_CODE_UF), new KeyFunc(this, XmlTagV11.LAYOUT_CON_FIXED_CODE_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_CON_LINE_JUMP_CODE, new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_JUMP_CODE_UF), new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_JUMP_CODE_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_CON_LINE_JUMP_STYLE, new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_JUMP_STYLE_UF), new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_JUMP_STYLE_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_CON_LINE_JUMP_DIR_X, new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_JUMP_DIR_X_UF), new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_JUMP_DIR_X_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_CON_LINE_JUMP_DIR_Y, new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_JUMP_DIR_Y_UF), new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_JUMP_DIR_Y_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_PLACE_FLIP, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PLACE_FLIP_UF), new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_PLACE_FLIP_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_CON_LINE_ROUTE_EXT, new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_ROUTE_EXT_UF), new KeyFunc(this, XmlTagV11.LAYOUT_CON_LINE_ROUTE_EXT_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_SPLIT, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_SPLIT_UF), new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_SPLIT_VAL));
			base.Key_Func_Add(XmlTagV11.LAYOUT_SHAPE_SPLITTABLE, new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_SPLITTABLE_UF), new KeyFunc(this, XmlTagV11.LAYOUT_SHAPE_SPLITTABLE_VAL));
		}

		protected override void ReadAttributes()
		{
			// Del keeps its current value when the attribute is absent.
			m_Layout.Del = m_XmlHelper.Read_Boolean(XmlTagV11.DEL, m_Layout.Del);
		}

		protected override void SaveAttributes()
		{
			m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.DEL, m_Layout.Del);
		}

		/// <summary>
		/// Loads the shape permeable x.
		/// </summary>
		public void LoadShapePermeableX()
		{
			// The plain cells are read whole by the base constant loader, with no conversion of
			// their values.
			base.LoadConstant(m_Layout.ShapePermeableX);
		}

		/// <summary>
		/// Loads the shape permeable y.
		/// </summary>
		public void LoadShapePermeableY()
		{
			base.LoadConstant(m_Layout.ShapePermeableY);
		}

		/// <summary>
		/// Loads the shape permeable place.
		/// </summary>
		public void LoadShapePermeablePlace()
		{
			base.LoadConstant(m_Layout.ShapePermeablePlace);
		}

		/// <summary>
		/// Loads the shape fixed code.
		/// </summary>
		public void LoadShapeFixedCode()
		{
            // The formula is loaded first and the value is read afterwards as an integer and cast
            // to the enum.
            base.LoadConstant(m_Layout.ShapeFixedCode.Ufe);
            // The cast does not check its range, so an integer in the file that matches no member
            // is still stored as that number.
            m_Layout.ShapeFixedCode.Value = (ShapeFixedCodeValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the shape plow code.
		/// </summary>
		public void LoadShapePlowCode()
		{
            base.LoadConstant(m_Layout.ShapePlowCode.Ufe);
            // The same pattern applies to every coded layout cell from here to ConLineRouteExt:
            // the formula is loaded, then the integer value is cast to its own enum type.
            m_Layout.ShapePlowCode.Value = (ShapePlowCodeValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the shape route style.
		/// </summary>
		public void LoadShapeRouteStyle()
		{
            base.LoadConstant(m_Layout.ShapeRouteStyle.Ufe);
            m_Layout.ShapeRouteStyle.Value = (ShapeRouteStyleValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the con fixed code.
		/// </summary>
		public void LoadConFixedCode()
		{
            base.LoadConstant(m_Layout.ConFixedCode.Ufe);
            m_Layout.ConFixedCode.Value = (ConFixedCodeValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the con line jump code.
		/// </summary>
		public void LoadConLineJumpCode()
		{
            base.LoadConstant(m_Layout.ConLineJumpCode.Ufe);
            m_Layout.ConLineJumpCode.Value = (ConLineJumpCodeValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the con line jump style.
		/// </summary>
		public void LoadConLineJumpStyle()
		{
            base.LoadConstant(m_Layout.ConLineJumpStyle.Ufe);
            m_Layout.ConLineJumpStyle.Value = (ConLineJumpStyleValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the con line jump dir x.
		/// </summary>
		public void LoadConLineJumpDirX()
		{
            base.LoadConstant(m_Layout.ConLineJumpDirX.Ufe);
            m_Layout.ConLineJumpDirX.Value = (ConLineJumpDirXValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the con line jump dir y.
		/// </summary>
		public void LoadConLineJumpDirY()
		{
            base.LoadConstant(m_Layout.ConLineJumpDirY.Ufe);
            m_Layout.ConLineJumpDirY.Value = (ConLineJumpDirYValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the shape place flip.
		/// </summary>
		public void LoadShapePlaceFlip()
		{
            base.LoadConstant(m_Layout.ShapePlaceFlip.Ufe);
            m_Layout.ShapePlaceFlip.Value = (ShapePlaceFlipValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the con line route ext.
		/// </summary>
		public void LoadConLineRouteExt()
		{
            base.LoadConstant(m_Layout.ConLineRouteExt.Ufe);
            m_Layout.ConLineRouteExt.Value = (ConLineRouteExtValue)m_XmlHelper.Read_Int();
		}

		/// <summary>
		/// Loads the shape split.
		/// </summary>
		public void LoadShapeSplit()
		{
			base.LoadConstant(m_Layout.ShapeSplit);
		}

		/// <summary>
		/// Loads the shape splittable.
		/// </summary>
		public void LoadShapeSplittable()
		{
			base.LoadConstant(m_Layout.ShapeSplittable);
		}

		/// <summary>
		/// Saves the shape permeable x.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapePermeableX(string element)
		{
			base.SaveConstant(element, m_Layout.ShapePermeableX);
		}

		/// <summary>
		/// Saves the shape permeable y.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapePermeableY(string element)
		{
			base.SaveConstant(element, m_Layout.ShapePermeableY);
		}

		/// <summary>
		/// Saves the shape permeable place.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapePermeablePlace(string element)
		{
			base.SaveConstant(element, m_Layout.ShapePermeablePlace);
		}

		/// <summary>
		/// Saves the shape fixed code.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapeFixedCode(string element)
		{
			// The enum is written back as its integer, so a value loaded as an integer, including
			// an unnamed one, is saved as the same number.
			base.SaveConstant(element, m_Layout.ShapeFixedCode.Ufe, (int)m_Layout.ShapeFixedCode.Value);
		}

		/// <summary>
		/// Saves the shape plow code.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapePlowCode(string element)
		{
			base.SaveConstant(element, m_Layout.ShapePlowCode.Ufe, (int)m_Layout.ShapePlowCode.Value);
		}

		/// <summary>
		/// Saves the shape route style.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapeRouteStyle(string element)
		{
			base.SaveConstant(element, m_Layout.ShapeRouteStyle.Ufe, (int)m_Layout.ShapeRouteStyle.Value);
		}

		/// <summary>
		/// Saves the con fixed code.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveConFixedCode(string element)
		{
			base.SaveConstant(element, m_Layout.ConFixedCode.Ufe, (int)m_Layout.ConFixedCode.Value);
		}

		/// <summary>
		/// Saves the con line jump code.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveConLineJumpCode(string element)
		{
			base.SaveConstant(element, m_Layout.ConLineJumpCode.Ufe, (int)m_Layout.ConLineJumpCode.Value);
		}

		/// <summary>
		/// Saves the con line jump style.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveConLineJumpStyle(string element)
		{
			base.SaveConstant(element, m_Layout.ConLineJumpStyle.Ufe, (int)m_Layout.ConLineJumpStyle.Value);
		}

		/// <summary>
		/// Saves the con line jump dir x.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveConLineJumpDirX(string element)
		{
			base.SaveConstant(element, m_Layout.ConLineJumpDirX.Ufe, (int)m_Layout.ConLineJumpDirX.Value);
		}

		/// <summary>
		/// Saves the con line jump dir y.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveConLineJumpDirY(string element)
		{
			base.SaveConstant(element, m_Layout.ConLineJumpDirY.Ufe, (int)m_Layout.ConLineJumpDirY.Value);
		}

		/// <summary>
		/// Saves the shape place flip.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapePlaceFlip(string element)
		{
			base.SaveConstant(element, m_Layout.ShapePlaceFlip.Ufe, (int)m_Layout.ShapePlaceFlip.Value);
		}

		/// <summary>
		/// Saves the con line route ext.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveConLineRouteExt(string element)
		{
			base.SaveConstant(element, m_Layout.ConLineRouteExt.Ufe, (int)m_Layout.ConLineRouteExt.Value);
		}

		/// <summary>
		/// Saves the shape split.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapeSplit(string element)
		{
			// Split and splittable are saved as whole constants with no integer conversion, which
			// mirrors how they are loaded.
			base.SaveConstant(element, m_Layout.ShapeSplit);
		}

		/// <summary>
		/// Saves the shape splittable.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveShapeSplittable(string element)
		{
			base.SaveConstant(element, m_Layout.ShapeSplittable);
		}
	}
}
