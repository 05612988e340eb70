/*
 * Drawing contract that builds and strokes paths, sets line width, and draws text and images,
 * using the System.Drawing FontStyle for text.
 */
using System.Drawing;

namespace DraneZo
{
	internal interface ICanvasWriter
	{
		void MoveTo(float p0, float p1);

		void ClosePath();

		void CurveTo(float p0, float p1, float p2);

		void Stroke();

		void EndPath();

		void SetLineWidth(float p0);

		void DrawText(FontData2 p0, string p1, float p2, FontStyle p3, ColorValue6 p4, float p5, string p6);

		/// <summary>
		/// Unlike DrawText, this takes two strings where DrawText takes a float followed by a
		/// string.
		/// </summary>
		void DrawTextAligned(FontData2 p0, string p1, float p2, FontStyle p3, ColorValue6 p4, string p5, string p6);

		void DrawImage(float p0, float p1, ImageElement5 p2, string p3);
	}
}
