/*
 * Maps the line format cells of an XML element onto an existing Line through handlers registered
 * in m_FuncFill by LineNames key. Plain cells go straight to FillVisAttr. EndArrowSize,
 * BeginArrowSize and CompoundType also set a typed Value by casting the element's IX attribute to
 * an enum, with Int32.MinValue used when IX is absent.
 */
using System;

namespace Aspose.Diagram
{
	internal class LineMapperVsdx : XmlMapper
	{
		private Line m_Line;

		public LineMapperVsdx(Line line, XmlHelper xmlHelper)
			: base(line.Node, xmlHelper)
		{
			this.m_Line = line;
			this.FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			this.m_FuncFill.Add(LineNames.LINEWEIGHT, new Function(this.LoadLineWeight));
			this.m_FuncFill.Add(LineNames.LINECOLOR, new Function(this.LoadLineColor));
			this.m_FuncFill.Add(LineNames.LINEPATTERN, new Function(this.LoadLinePattern));
			this.m_FuncFill.Add(LineNames.ROUNDING, new Function(this.LoadRounding));
			// Arrow sizes are registered separately from the arrow types; only the sizes carry an
			// enum Value.
			this.m_FuncFill.Add(LineNames.ENDARROWSIZE, new Function(this.LoadEndArrowSize));
			this.m_FuncFill.Add(LineNames.BEGINARROW, new Function(this.LoadBeginArrow));
			this.m_FuncFill.Add(LineNames.ENDARROW, new Function(this.LoadEndArrow));
			this.m_FuncFill.Add(LineNames.LINECAP, new Function(this.LoadLineCap));
			this.m_FuncFill.Add(LineNames.BEGINARROWSIZE, new Function(this.LoadBeginArrowSize));
			this.m_FuncFill.Add(LineNames.LINECOLORTRANS, new Function(this.LoadLineColorTrans));
			this.m_FuncFill.Add(LineNames.COMPOUNDTYPE, new Function(this.LoadCompoundType));
		}

		public void LoadLineWeight()
		{
			this.FillVisAttr(this.m_Line.LineWeight);
		}

		public void LoadLineColor()
		{
			this.FillVisAttr(this.m_Line.LineColor);
		}

		public void LoadLinePattern()
		{
			this.FillVisAttr(this.m_Line.LinePattern);
		}

		public void LoadRounding()
		{
			this.FillVisAttr(this.m_Line.Rounding);
		}

		public void LoadEndArrowSize()
		{
			this.FillVisAttr(this.m_Line.EndArrowSize.Ufe);
			// For IX="2", Value becomes (ArrowSizeValue)2. With no IX it becomes
			// (ArrowSizeValue)Int32.MinValue, since the cast does no range check.
			this.m_Line.EndArrowSize.Value = (ArrowSizeValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadBeginArrow()
		{
			this.FillVisAttr(this.m_Line.BeginArrow);
		}

		public void LoadEndArrow()
		{
			this.FillVisAttr(this.m_Line.EndArrow);
		}

		public void LoadLineCap()
		{
			this.FillVisAttr(this.m_Line.LineCap);
		}

		public void LoadBeginArrowSize()
		{
			this.FillVisAttr(this.m_Line.BeginArrowSize.Ufe);
			// Begin and end arrow sizes share the ArrowSizeValue enum and the same parsing.
			this.m_Line.BeginArrowSize.Value = (ArrowSizeValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}

		public void LoadLineColorTrans()
		{
			this.FillVisAttr(this.m_Line.LineColorTrans);
		}

		public void LoadCompoundType()
		{
			this.FillVisAttr(this.m_Line.CompoundType.Ufe);
			// Compound type follows the same pattern with CompoundTypeValue.
			this.m_Line.CompoundType.Value = (CompoundTypeValue)(this.m_Attributes.ReadIntegerAttribute(CORE.IX, Int32.MinValue));
		}
	}
}
