/*
 * Text style for SVG rendering, defaulting to Times New Roman at size 12.001, black fill and
 * stroke, stroke width 1 and word spacing 0.001, with decoration and script flags off.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class SvgTextInfo
	{
		internal SvgRenderingMode TextRenderingMode;
		internal bool IsTrueTypeFontItalic;
		internal bool IsTrueTypeFontBold;
		internal bool IsUnderline;
		internal bool IsOverline;
		internal bool IsStrikeOut;
		internal string FontName = "Times New Roman";
		internal bool IsSubscript = false;
		internal bool IsSuperscript = false;
		internal Single FontSize = 12.001f;
		internal Single TextLength = 0;
		internal Single LetterSpacing = 0;
		internal Color StrokeColor = Color.Black;
		internal Single StrokeWidth = 1;
		internal Color Color = Color.Black;
		internal Single WordSpace = .001f;
	}
}
