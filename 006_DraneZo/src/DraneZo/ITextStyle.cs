/*
 * Text style contract in which every setter except SetBold takes a trailing bool after its values,
 * plus CreateFont, which builds a StyledFont from a name, a float and a System.Drawing FontStyle.
 */
using System.Drawing;

namespace DraneZo
{
	internal interface ITextStyle
	{
		void SetBold(bool p0);

		/// <summary>
		/// The six positional arguments mix four bools with a string and a float, so swapped bool
		/// arguments still compile.
		/// </summary>
		void SetFont(string p0, bool p1, bool p2, float p3, bool p4, bool p5);

		void SetFontName(string p0, bool p1);

		void SetBorder(bool p0, bool p1, float p2, bool p3);

		/// <summary>
		/// This overload differs from the next one only by one extra bool, and both take only
		/// bools, so the argument count alone picks which one runs.
		/// </summary>
		void SetItalic(bool p0, bool p1, bool p2);

		void SetItalic(bool p0, bool p1);

		void SetUnderline(bool p0, bool p1);

		void SetSize(float p0, bool p1);

		void SetColor(FontMetrics p0, bool p1);

		void SetStrike(bool p0, bool p1);

		void SetShadow(bool p0, bool p1);

		void SetSpacing(float p0, bool p1);

		void SetWeight(int p0, bool p1);

		void SetLeading(float p0, bool p1);

		StyledFont CreateFont(string p0, float p1, FontStyle p2);
	}
}
