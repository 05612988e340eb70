/*
 * Maps the layout cells of an XML element onto an existing Layout through handlers registered in
 * m_FuncFill by LayoutNames key. Plain handlers pass a Layout property straight to FillVisAttr.
 * Enumerated handlers fill the property's Ufe and then set its Value by casting the integer IX
 * attribute from m_Attributes to that property's enum type. The Value therefore comes from an
 * attribute of the current element.
 */
using System;

namespace Aspose.Diagram
{
	internal class LayoutMapperVsdx : XmlMapper
	{
		/// <summary>
		/// The Layout whose properties every handler fills. It is supplied by the caller and also
		/// provides the index passed to the base constructor.
		/// </summary>
		private Layout m_Layout;

		public LayoutMapperVsdx(Layout layout, XmlHelper xmlHelper)
			: base(layout.GetIndex(), xmlHelper)
		{
			this.m_Layout = layout;
			this.FillKeyFunc();
		}

		/// <summary>
		/// Each key maps to exactly one handler. All Load methods target m_Layout, so they can be
		/// registered in any order.
		/// </summary>
		protected void FillKeyFunc()
		{
			this.m_FuncFill.Add(LayoutNames.SHAPEPERMEABLEX, new Function(this.LoadShapePermeableX));
			this.m_FuncFill.Add(LayoutNames.SHAPEPERMEABLEY, new Function(this.LoadShapePermeableY));
			this.m_FuncFill.Add(LayoutNames.SHAPEPERMEABLEPLACE, new Function(this.LoadShapePermeablePlace));
			this.m_FuncFill.Add(LayoutNames.SHAPEFIXEDCODE, new Function(this.LoadShapeFixedCode));
			this.m_FuncFill.Add(LayoutNames.SHAPEPLOWCODE, new Function(this.LoadShapePlowCode));
			this.m_FuncFill.Add(LayoutNames.SHAPEROUTESTYLE, new Function(this.LoadShapeRouteStyle));
			this.m_FuncFill.Add(LayoutNames.CONFIXEDCODE, new Function(this.LoadConFixedCode));
			this.m_FuncFill.Add(LayoutNames.CONLINEJUMPCODE, new Function(this.LoadConLineJumpCode));
			this.m_FuncFill.Add(LayoutNames.CONLINEJUMPSTYLE, new Function(this.LoadConLineJumpStyle));
			this.m_FuncFill.Add(LayoutNames.CONLINEJUMPDIRX, new Function(this.LoadConLineJumpDirX));
			this.m_FuncFill.Add(LayoutNames.CONLINEJUMPDIRY, new Function(this.LoadConLineJumpDirY));
			this.m_FuncFill.Add(LayoutNames.SHAPEPLACEFLIP, new Function(this.LoadShapePlaceFlip));
			this.m_FuncFill.Add(LayoutNames.CONLINEROUTEEXT, new Function(this.LoadConLineRouteExt));
			this.m_FuncFill.Add(LayoutNames.SHAPESPLIT, new Function(this.LoadShapeSplit));
			this.m_FuncFill.Add(LayoutNames.SHAPESPLITTABLE, new Function(this.LoadShapeSplittable));
			this.m_FuncFill.Add(LayoutNames.SHAPEPLACESTYLE, new Function(this.LoadShapePlaceStyle));
			this.m_FuncFill.Add(LayoutNames.RELATIONSHIPS, new Function(this.LoadRelationships));
			this.m_FuncFill.Add(LayoutNames.DISPLAYLEVEL, new Function(this.LoadDisplayLevel));

		}

		public void LoadShapePermeableX()
		{
			this.FillVisAttr(this.m_Layout.ShapePermeableX);
		}

		public void LoadShapePermeableY()
		{
			this.FillVisAttr(this.m_Layout.ShapePermeableY);
		}

		public void LoadShapePermeablePlace()
		{
			this.FillVisAttr(this.m_Layout.ShapePermeablePlace);
		}

		/// <summary>
		/// Filling Ufe comes first, then Value is set. Both parts of the coded cell come from the
		/// same current element.
		/// </summary>
		public void LoadShapeFixedCode()
		{
			this.FillVisAttr(this.m_Layout.ShapeFixedCode.Ufe);
			// A missing IX yields (ShapeFixedCodeValue)Int32.MinValue. C# enum casts accept any
			// int, so an out-of-range number is stored unchanged rather than rejected.
			this.m_Layout.ShapeFixedCode.Value = (ShapeFixedCodeValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadShapePlowCode()
		{
			this.FillVisAttr(this.m_Layout.ShapePlowCode.Ufe);
			// Same pattern, with ShapePlowCodeValue as the target enum.
			this.m_Layout.ShapePlowCode.Value = (ShapePlowCodeValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadShapeRouteStyle()
		{
			this.FillVisAttr(this.m_Layout.ShapeRouteStyle.Ufe);
			// Same pattern for the route style. For example, IX="3" stores (ShapeRouteStyleValue)3
			// in Value.
			this.m_Layout.ShapeRouteStyle.Value = (ShapeRouteStyleValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadConFixedCode()
		{
			this.FillVisAttr(this.m_Layout.ConFixedCode.Ufe);
			this.m_Layout.ConFixedCode.Value = (ConFixedCodeValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadConLineJumpCode()
		{
			this.FillVisAttr(this.m_Layout.ConLineJumpCode.Ufe);
			// Connector line jump code uses the same fill-then-cast pattern with its own enum.
			this.m_Layout.ConLineJumpCode.Value = (ConLineJumpCodeValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadConLineJumpStyle()
		{
			this.FillVisAttr(this.m_Layout.ConLineJumpStyle.Ufe);
			this.m_Layout.ConLineJumpStyle.Value = (ConLineJumpStyleValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadConLineJumpDirX()
		{
			this.FillVisAttr(this.m_Layout.ConLineJumpDirX.Ufe);
			// The X and Y jump directions are filled by separate handlers, each with its own enum
			// type.
			this.m_Layout.ConLineJumpDirX.Value = (ConLineJumpDirXValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadConLineJumpDirY()
		{
			this.FillVisAttr(this.m_Layout.ConLineJumpDirY.Ufe);
			this.m_Layout.ConLineJumpDirY.Value = (ConLineJumpDirYValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadShapePlaceFlip()
		{
			this.FillVisAttr(this.m_Layout.ShapePlaceFlip.Ufe);
			// Missing IX again yields Int32.MinValue cast to the enum, as for the other coded
			// cells.
			this.m_Layout.ShapePlaceFlip.Value = (ShapePlaceFlipValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadConLineRouteExt()
		{
			this.FillVisAttr(this.m_Layout.ConLineRouteExt.Ufe);
			this.m_Layout.ConLineRouteExt.Value = (ConLineRouteExtValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		/// <summary>
		/// ShapeSplit and ShapeSplittable have no enum wrapper, so only FillVisAttr is applied.
		/// </summary>
		public void LoadShapeSplit()
		{
			this.FillVisAttr(this.m_Layout.ShapeSplit);
		}

		public void LoadShapeSplittable()
		{
			this.FillVisAttr(this.m_Layout.ShapeSplittable);
		}

		public void LoadShapePlaceStyle()
		{
			this.FillVisAttr(this.m_Layout.ShapePlaceStyle.Ufe);
			// Place style is the last coded cell. It follows the same Ufe-then-IX order.
			this.m_Layout.ShapePlaceStyle.Value = (ShapePlaceStyleValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadRelationships()
		{
			// Relationships and DisplayLevel are filled as plain cells, with no IX read.
			this.FillVisAttr(this.m_Layout.Relationships);
		}

		public void LoadDisplayLevel()
		{
			this.FillVisAttr(this.m_Layout.DisplayLevel);
		}
	}
}
