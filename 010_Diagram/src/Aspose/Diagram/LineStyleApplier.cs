/*
 * Fills a Line's properties from a fixed record buffer and then resolves, per property, a formula
 * state against an inherited line. OnRead reads each value at its own byte offset. OnEndRead calls
 * ResolveUnitFormula for eight properties, using their positions and the bit flags from byte 25.
 * The inherited line is the master shape's own Line if it is not default. Otherwise it is found by
 * walking LineStyle references from the master, the shape or the style sheet, tried in that order,
 * to the first non-default Line.
 */
namespace Aspose.Diagram
{
	internal sealed class LineStyleApplier : FormulaRecordReader
	{
		public LineStyleApplier(DocumentContext2 context, Line line, byte[] data)
			: base(context, data, line.Node, 26)
		{
			this.line = line;
			this.data = data;
			this.version = context.GetVersion();
		}

		protected override void OnEndRead()
		{
			// Byte 25 carries one bit per property, from 1 for line weight to 128 for line cap,
			// and each call also gets the property's position 0 to 7. Example: flags 5 has bits 1
			// and 4, which match the line weight and line pattern calls.
			int flags = this.data[25];
			Line inherited = this.GetInheritedLine();
			this.ResolveUnitFormula(this.line.LineWeight.Ufe, (inherited == null) ? null : inherited.LineWeight.Ufe, 0, flags, 1);
			this.ResolveUnitFormula(this.line.LineColor.Ufe, (inherited == null) ? null : inherited.LineColor.Ufe, 1, flags, 2);
			this.ResolveUnitFormula(this.line.LinePattern.Ufe, (inherited == null) ? null : inherited.LinePattern.Ufe, 2, flags, 4);
			this.ResolveUnitFormula(this.line.Rounding.Ufe, (inherited == null) ? null : inherited.Rounding.Ufe, 3, flags, 8);
			this.ResolveUnitFormula(this.line.EndArrowSize.Ufe, (inherited == null) ? null : inherited.EndArrowSize.Ufe, 4, flags, 16);
			this.ResolveUnitFormula(this.line.BeginArrow.Ufe, (inherited == null) ? null : inherited.BeginArrow.Ufe, 5, flags, 32);
			this.ResolveUnitFormula(this.line.EndArrow.Ufe, (inherited == null) ? null : inherited.EndArrow.Ufe, 6, flags, 64);
			this.ResolveUnitFormula(this.line.LineCap.Ufe, (inherited == null) ? null : inherited.LineCap.Ufe, 7, flags, 128);
		}

		protected override void OnRead()
		{
			// The buffer offsets used are: weight 1, color 9, pattern 10, rounding 12, arrow size
			// 20, begin arrow 21, end arrow 22 and cap 23.
			this.ApplyLineWeight();
			this.ApplyLineColor();
			this.ApplyLinePattern();
			this.ApplyRounding();
			this.ApplyArrowSize();
			this.ApplyBeginArrow();
			this.ApplyEndArrow();
			this.ApplyLineCap();
		}

		private Line GetInheritedLine()
		{
			Line result = null;
			if (this.GetMasterShape() != null)
			{
				// A master whose Line is missing or default is not used directly. The search moves
				// to the master's line style chain.
				if (this.GetMasterShape().Line == null || this.GetMasterShape().Line.IsDefault)
				{
					result = this.FindLine(this.GetMasterShape().LineStyle);
				}
				else
				{
					result = this.GetMasterShape().Line;
				}
			}
			else if (this.GetShapeState().GetShape() != null)
			{
				result = this.FindLine(this.GetShapeState().GetShape().LineStyle);
			}
			else if (this.GetShapeState().GetStyleSheet() != null)
			{
				result = this.FindLine(this.GetShapeState().GetStyleSheet().LineStyle);
			}
			return result;
		}

		private Line FindLine(StyleSheet style)
		{
			Line result = null;
			// Follows style.LineStyle until a Line that is not default is found. If every Line in
			// the chain is default, the last one visited is returned. The result is null only when
			// the starting style is null.
			while (style != null)
			{
				result = style.Line;
				if (!result.IsDefault)
				{
					break;
				}
				style = style.LineStyle;
			}
			return result;
		}

		private void ApplyLineWeight()
		{
			this.ReadValue(this.line.LineWeight, 1);
		}

		private void ApplyLineColor()
		{
			// The single color byte is stored as its invariant-culture string form.
			this.line.LineColor.Value = DataConversionHelper.ByteToInvariantString(this.data[9]);
		}

		private void ApplyLinePattern()
		{
			this.line.LinePattern.Value = (LinePatternValue) this.data[10];
		}

		private void ApplyRounding()
		{
			this.ReadValue(this.line.Rounding, 12);
		}

		private void ApplyArrowSize()
		{
			// One byte sets both arrow sizes, so after reading, the begin size always equals the
			// end size.
			this.line.EndArrowSize.Value = (ArrowSizeValue) this.data[20];
			this.line.BeginArrowSize.Value = this.line.EndArrowSize.Value;
		}

		private void ApplyBeginArrow()
		{
			this.ReadRawValue(this.line.BeginArrow, 21);
		}

		private void ApplyEndArrow()
		{
			this.ReadRawValue(this.line.EndArrow, 22);
		}

		private void ApplyLineCap()
		{
			this.ReadValue(this.line.LineCap, 23);
		}
		private Line line;
		private byte[] data;
		private int version;
	}
}
