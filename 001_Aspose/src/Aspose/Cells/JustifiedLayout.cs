/*
 * Lays out a cell's text in lines and then positions each line. LayoutLines keeps creating
 * TextLineLayout lines into axpf until axph has no items left. FitItems sums the lines' argn into
 * axpc and may cut off lines that exceed the height limit. AlignItems then sets each line's argl,
 * argo and argt from the vertical (axpe) and horizontal (axpd) alignment, relying on the axpb and
 * axpc totals that FitItems left behind.
 */
using System;
#pragma warning disable 1591
namespace Aspose.Cells
{
	internal sealed class JustifiedLayout : FlowLayoutBase
	{
		internal JustifiedLayout(WorksheetCellModel model, float width, float height, float margin, double[] widths) : base(model, width, height, margin, widths)
		{
		}
		[BoolFlagAttribute(true)]
		protected override void LayoutLines(double[] widths)
		{
			// The indent is RowHeight scaled by axpu / 72; it is taken off once, or twice when
			// axpv holds for the cell style.
			float indent = axph.RowHeight() * FontScale.axpu() / 72f;
			float available = axoz - indent;
			if (FontScale.axpv(axph.CellStyle()))
			{
				available -= indent;
			}
			
			// The loop ends only once the line layouts have emptied axph.Items().
			while (axph.Items().Count > 0)
			{
				TextLineLayout line = new TextLineLayout(axpf.Count == 0, axpk, available, axpa, axph, axpj, widths);
				line.ApplyLayout();
				axpf.Add(line);
			}
		}
		protected override void FitItems()
		{
			// axpa converted back by dividing by axpu and multiplying by 72, the inverse of the
			// conversion in LayoutLines.
			float limit = axpa / FontScale.axpu() * 72f;
			int index = 0;
			for (; index < axpf.Count; index++)
			{
				FontHeightCalculator line = (FontHeightCalculator)axpf[index];
				if (axpb < line.argm)
				{
					axpb = line.argm;
				}
				axpc += line.argn;
				// When axph.aotr is set and the running sum passes the limit, a first line is
				// still kept (index moves to 1). A later line has its argn taken back out and is
				// dropped. Example: limit 30 and argn 12, 12, 12 give sums 12, 24, 36, so the loop
				// stops at index 2 with axpc 24.
				if (axph.aotr && axpc > limit)
				{
					if (index == 0)
					{
						index++;
						break;
					}
					axpc -= line.argn;
					break;
				}
			}
			// Removes every line from index onward, so only the lines counted in axpc remain.
			if (axph.aotr && index < axpf.Count)
			{
				axpf.RemoveRange(index, axpf.Count - index);
			}
		}
		protected override float ConvertWidth(double width, float scale)
		{
			return FontScale.axpx(width, scale);
		}
		protected override void AlignItems(WorksheetCellModel model)
		{
			FontHeightCalculator line;
			int index;
			float offset;
			float initialOffset = 0f;
			offset = 0f;
			float fullHeight;
			float spacing = 0f;
			axpb += model.RowHeight();
			// Distributed vertical alignment stretches axpc to the full height. With fullHeight
			// 100, axpc 40 and three lines, each gap is (100 - 40 - 2) / 2 = 29. A single line is
			// instead centred with (100 - 40 - 2) / 2 = 29 as its first offset.
			if (axpe == TextAlignmentType.Distributed)
			{
				fullHeight = axpa / FontScale.axpu() * 72f;
				if (axpf.Count > 1)
				{
					spacing = (fullHeight - axpc - 2f) / (axpf.Count - 1);
				}
				else if (axpf.Count == 1)
				{
					initialOffset += (fullHeight - axpc - 2f) / 2f;
				}
				axpc = fullHeight;
			}
			offset = initialOffset;
			// Walks from the last line to the first, so the last line is shifted least and each
			// earlier line is moved by the accumulated argn plus spacing.
			for (index = axpf.Count - 1; index >= 0; index--)
			{
				line = (FontHeightCalculator)axpf[index];
				line.argl -= offset;
				offset += line.argn + spacing;
				switch (axpd)
				{
				case TextAlignmentType.Left:
				{
					line.argo = model.RowHeight();
					break;
				}
				case TextAlignmentType.Right:
				{
					if (axpi)
					{
						line.argo = 0f;
						break;
					}
					line.argo = axpb - line.argm - model.RowHeight();
					break;
				}
				case TextAlignmentType.CenterAcross:
				case TextAlignmentType.Center:
				{
					line.argo = (axpb - line.argm) / 2f;
					break;
				}
				case TextAlignmentType.Justify:
				{
					line.argo = 1f;
					// axpb is overwritten with the converted full width, replacing the maximum
					// that FitItems found.
					axpb = axoz / FontScale.axpu() * 72f;
					if (line.argk.Count >= 2 && !line.argw)
					{
						line.argt = (axpb - 2f - line.argm) / (line.argk.Count - 1);
					}
					// The final line of the list gets no extra gap (a non-negative argt is reset
					// to 0), so it is not stretched across the width.
					if (line.argt >= 0f && index == axpf.Count - 1)
					{
						line.argt = 0f;
					}
					break;
				}
				case TextAlignmentType.Distributed:
				{
					line.argo = 1f;
					axpb = axoz / FontScale.axpu() * 72f;
					if (line.argk.Count >= 2)
					{
						line.argt = (axpb - 2f - line.argm) / (line.argk.Count - 1);
					}
					else if (line.argk.Count == 1)
					{
						// A single item is centred; a negative gap from over-wide lines is clamped
						// to 0.
						line.argo = (axpb - line.argm) / 2f;
					}
					if (line.argt < 0f)
					{
						line.argt = 0f;
					}
					break;
				}
				}
			}
		}
		protected override void OnAlignComplete(WorksheetCellModel model)
		{
		}
	}
}
