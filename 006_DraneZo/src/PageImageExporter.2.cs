/*
 * Drains a queue of painted page boxes and writes each box to its own numbered JPEG file, named
 * after the configured output path. Release keeps taking boxes until it meets a locked one. For
 * each box it passes a counter that starts at 1 to SaveImage as the page number. SaveImage
 * rasterises the box at its rounded size with a page renderer. DrawWatermark is separate: it
 * builds a 72-point italic black text element through CreateWatermark and adds it to the given
 * box.
 */
using System;
using System.Drawing.Imaging;

internal class PageImageExporter : IReleasable
{
	/// <summary>
	/// Queue of painted objects.
	/// </summary>
	private Queue2<ResizableBox> queue;

	/// <summary>
	/// Output path.
	/// </summary>
	private string outputPath;

	/// <summary>
	/// Current attempt number.
	/// </summary>
	private int attempt;

	/// <summary>
	/// Initializes a new instance with the specified queue and path.
	/// </summary>
	/// <param name="queue">Queue of painted objects.</param>
	/// <param name="path">Path.</param>
	public PageImageExporter(Queue2<ResizableBox> queue, string path)
	{
		this.queue = queue;
		outputPath = path;
	}

	/// <summary>
	/// Writes painted image data to files.
	/// </summary>
	public virtual void Release()
	{
		// The counter is reset on every call, so a second Release numbers its files from 1 again.
		attempt = 1;
		try
		{
			// A locked box ends the loop and is not saved itself. Thread.Sleep(0) gives up the
			// time slice between items.
			for (ResizableBox box = queue.ectd(); !box.IsLocked();
				System.Threading.Thread.Sleep(0),
				box = queue.ectd())
			{
				SaveImage(box, attempt);
				attempt++;
			}
		}
		catch (System.Threading.ThreadInterruptedException thiex)
		{
			// Thrown if the thread is interrupted inside the loop, for example during Sleep.
			throw new System.SystemException(StringTable5.Lookup(-844205098), thiex);
		}
		catch (System.IO.FileNotFoundException fnfex)
		{
			// All three failures are rethrown as SystemException with the same message and the
			// original exception as the inner one. FileNotFoundException has to be caught before
			// IOException because it derives from it.
			throw new System.SystemException(StringTable5.Lookup(-844205098), fnfex);
		}
		catch (System.IO.IOException ioex)
		{
			throw new System.SystemException(StringTable5.Lookup(-844205098), ioex);
		}
	}

	/// <summary>
	/// Saves a painted image to a file.
	/// </summary>
	/// <param name="box">Painted raster object.</param>
	/// <param name="pageNumber">Page number.</param>
	public virtual void SaveImage(ResizableBox box, int pageNumber)
	{
		int dot = outputPath.LastIndexOf('.');
		// The text after the last dot is dropped, then the page number and a fixed suffix are
		// appended. For "out/doc.pdf" and page 2 the name is "out/doc2" followed by the suffix. A
		// path with no dot keeps its full text.
		string path = ((dot >= 0 ? outputPath.Substring(0, dot) : outputPath) + pageNumber + StringTable5.Lookup(-844750529));
		
		// The nested using blocks dispose the graphics scope first and then the canvas, after the
		// file has been written.
		using (RasterCanvas encoding = new RasterCanvas(box.GetRoundedWidth(), box.GetRoundedHeight()))
		{
			using (GraphicsScope graphics = new GraphicsScope(encoding))
			{
				graphics.EnableTextRendering();

				PageRenderer5 renderer = new PageRenderer5(null);

				// High-quality bicubic interpolation is set before Render, so images that get
				// scaled inside the box are drawn with it.
				graphics.GetGraphics().InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				renderer.Render(box, graphics.GetGraphics(), null);

				// The canvas is saved in JPEG format to the computed path.
				encoding.fvps(path, ImageKind.Jpeg);
			}
		}
	}

	/// <summary>
	/// Gets the attempt number.
	/// </summary>
	/// <returns>Returns the attempt number.</returns>
	public int GetAttempt()
	{
		return this.attempt;
	}

	/// <summary>
	/// Gets image codec information.
	/// </summary>
	/// <param name="mimeType">Mime type.</param>
	/// <returns>Returns the matching encoder or null.</returns>
	private static System.Drawing.Imaging.ImageCodecInfo FindEncoder(string mimeType)
	{
		System.Drawing.Imaging.ImageCodecInfo[] encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

		for (int i = 0; i < encoders.Length; i++)
		{
			if (encoders[i].MimeType == mimeType)
			{
				return encoders[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Converts a value to pixels.
	/// </summary>
	/// <param name="value">Value.</param>
	/// <returns>Returns the value in pixels.</returns>
	internal static int ToPixels(int value)
	{
		// The value is multiplied by the factor that UnitConverter2.cgbb(1, 96) returns.
		float x1 = value * (float)UnitConverter2.cgbb(1d, 96d);

		// Math.Round sends halfway cases to the even integer, so 2.5 becomes 2 and 3.5 becomes 4.
		return (int)System.Math.Round((double)x1);
	}

	/// <summary>
	/// Draws a text stamp on the painted object.
	/// </summary>
	/// <param name="box">Raster painted object.</param>
	internal virtual void DrawWatermark(ResizableBox box)
	{
		string message = StringTable5.Lookup(-844193752);
		const int posX = 100; // position of first symbol of string
		const int posY = 100; // offset of baseline of first symbol from upper boundary of the page
		// Both coordinates go through ToPixels, so the stamp's position follows that conversion
		// and is not in raw pixels.
		System.Drawing.PointF posPointF = new System.Drawing.PointF(ToPixels(posX), ToPixels(posY));

		TextElement paintedString = PageImageExporter.CreateWatermark(
			FontFactory.GetDefault().bpwc(StringTable5.Lookup(-844734844), 72.0f, System.Drawing.FontStyle.Italic),
			new ColorValue6(0, 0, 0), // black colour of text
			null, // no background colour
			posPointF,
			message);
		
		box.__n0e5adb02bc38ca699b6bf8d1(paintedString);
	}

	/// <summary>
	/// Creates a text element with the specified values.
	/// </summary>
	/// <param name="font">Font.</param>
	/// <param name="foreground">Foreground colour.</param>
	/// <param name="background">Background colour.</param>
	/// <param name="location">Location of the string.</param>
	/// <param name="text">String.</param>
	/// <returns>Text element.</returns>
	public static TextElement CreateWatermark(StyledFont font, ColorValue6 foreground, ColorValue6 background, System.Drawing.PointF location, string text)
	{
		TextMeasurer5 measurer = new TextMeasurer5();
		// The measured size is stored in the element, so its area is known without measuring
		// again.
		System.Drawing.SizeF sizeF = measurer.euyt(text, font); // area occupied by the text

		return new TextElement(
			font,
			foreground,
			background,
			location, 
			text,
			sizeF,
			0.0f);
	}
}
