using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

internal static class SvgExporter
{
	/// <summary>
	/// Svg output uses empty bounds. Jpeg, Png and Bmp render at a fixed 96 with false, while Tiff
	/// takes both values from options. Any other format throws.
	/// </summary>
	internal static byte[] RenderToBytes(Drawable drawable, ExportOptions options)
	{
		switch (options.gjok())
		{
			case ExportFormat.Svg:
				return ToSvgBytes(drawable, RectangleF.Empty);
			case ExportFormat.Jpeg:
				return RenderBitmap(drawable, BitmapFormat.Jpeg, 96f, false);
			case ExportFormat.Tiff:
				return RenderBitmap(drawable, BitmapFormat.Tiff, options.gjov(), options.gjpp());
			case ExportFormat.Png:
				return RenderBitmap(drawable, BitmapFormat.Png, 96f, false);
			case ExportFormat.Bmp:
				return RenderBitmap(drawable, BitmapFormat.Bmp, 96f, false);
			default:
				throw new InvalidOperationException(StringTable.gqox(-1695754544));
		}
	}

	/// <summary>
	/// Maps the same five formats one to one and throws with the same message for anything else.
	/// </summary>
	internal static RenderMode ToRenderKind(ExportFormat format)
	{
		switch (format)
		{
			case ExportFormat.Svg:
				return RenderMode.Svg;
			case ExportFormat.Jpeg:
				return RenderMode.Jpeg;
			case ExportFormat.Tiff:
				return RenderMode.Tiff;
			case ExportFormat.Png:
				return RenderMode.Png;
			case ExportFormat.Bmp:
				return RenderMode.Bmp;
			default:
				throw new InvalidOperationException(StringTable.gqox(-1695754544));
		}
	}

	internal static byte[] ToSvgBytes(Drawable drawable, RectangleF bounds)
	{
		string text = SvgSerializer.evih(ref drawable, false, bounds, false);
		return GetUtf8Bytes(text);
	}

	/// <summary>
	/// Every result passes through CleanSvgMarkup before UTF-8 encoding, so text that is not
	/// well-formed XML throws an exception here.
	/// </summary>
	internal static byte[] GetUtf8Bytes(string svgText)
	{
		Encoding uTF = Encoding.UTF8;
		svgText = CleanSvgMarkup(svgText);
		return uTF.GetBytes(svgText);
	}

	internal static string CleanSvgMarkup(string svgText)
	{
		// Removes every match of the pattern before parsing. It then registers a namespace prefix
		// so the XPath can select the element whose outer XML is returned. If nothing is selected,
		// the OuterXml read fails on the null node.
		string pattern = StringTable.gqox(-1695754697);
		svgText = new Regex(pattern).Replace(svgText, string.Empty);

		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(svgText);

		XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
		xmlNamespaceManager.AddNamespace(
			StringTable.gqox(-1695754733),
			StringTable.gqox(-1695754748));

		return xmlDocument.SelectSingleNode(StringTable.gqox(-1695754651), xmlNamespaceManager).OuterXml;
	}

	private static byte[] RenderBitmap(Drawable drawable, BitmapFormat format, float resolution, bool internalLayout)
	{
		// Each pixel dimension scales cjeb() or cjec() from 96 to the target resolution and rounds
		// up. Example: 100 at 300 gives 312.5, so 313.
		Bitmap2 bitmap = new Bitmap2(
			(int)Math.Ceiling(drawable.cjeb() * resolution / 96f),
			(int)Math.Ceiling(drawable.cjec() * resolution / 96f),
			resolution,
			resolution);

		// The bitmap is disposed in the finally block even when rendering or encoding throws. The
		// context's using block disposes the context before that.
		try
		{
			using (GraphicsContext context = new GraphicsContext(bitmap))
			{
				context.bjpv();
				context.bjpu();

				RenderSettings settings = new RenderSettings();
				settings.csda(internalLayout);

				Renderer renderer = new Renderer(settings);
				renderer.bcli(drawable, context.bjpz(), bitmap.crqy());

				MemoryStream memoryStream = new MemoryStream();
				bitmap.crrf(memoryStream, format);

				// The bytes are copied out with ToArray before the stream is closed.
				byte[] buff = memoryStream.ToArray();
				memoryStream.Close();

				return buff;
			}
		}
		finally
		{
			((IDisposable)bitmap)?.Dispose();
		}
	}
}
