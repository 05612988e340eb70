/*
 * Draws text, named resources and encoded images. Other calls set the size, font and style, or
 * Reset and Flush the drawer.
 */
using System.Drawing;

internal interface IGraphicsDrawer
{
	void DrawText(string text, odj style, PointF origin, float size);

	void DrawResource(string name, ITypedResource source, ITypedResource target);

	/// <summary>
	/// Image data arrives as raw bytes with an mtn format tag, a RectangleF target and ngg options.
	/// </summary>
	void DrawImage(byte[] data, mtn format, RectangleF bounds, ngg options);

	void SetSize(dsx size);

	void Reset();

	void SetFont(IXmlDocumentNode font);

	void Flush();

	void SetStyle(odj style);
}
