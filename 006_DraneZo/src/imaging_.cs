/*
 * Holds several separate helpers: a parser keyed on five text prefixes, an indexed-grayscale image
 * filter, a path builder, per-thread resource stream caches, a string list and a three-byte
 * channel-swapping pixel filter. The parser registers each of its keys in a shared dictionary and
 * accepts text that starts with one of them. Both pixel filters write one row per CopyPixels call
 * and count written values that are not fully white. The path builder keeps a pen position and an
 * open figure, which each drawing call extends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;

internal sealed partial class PrefixHandler7 : LocalizedParser
{
	/// <summary>
	/// Shared by CanParse, GetRootKey and InitStrings; GetRootKey returns the first key that is a
	/// prefix, so a shorter key listed before a longer key with the same start would match first.
	/// </summary>
	private static readonly string[] KeyValues = new string[]
	{
		StringDecoder2.GetString(1579452341),
		StringDecoder2.GetString(1579451979),
		StringDecoder2.GetString(1579451999),
		StringDecoder2.GetString(1579451987),
		StringDecoder2.GetString(1579452006)
	};

	public override bool CanParse(string text)
	{
		return GetRootKey(text) != null;
	}

	public override ParseResult Parse(string text)
	{
		StringBuilder strb = new StringBuilder();
		// num is the number of characters the control group took; only the text after that point
		// goes to ParseRemainder.
		int num = RtfParser.ParseControlGroup(text, RtfParser.GroupMode.Simple, strb);
		ParseRemainder(text.Substring(num));
		// Parse returns null whatever the input; its work is done by ParseRemainder.
		return null;
	}

	private static string GetRootKey(string text)
	{
		foreach (string key in KeyValues)
		{
			// StartsWith(string) compares using the current culture, not ordinally.
			if (text.StartsWith(key))
			{
				return key;
			}
		}
		return null;
	}

	internal override void InitStrings(Dictionary<string, LocalizedParser> dictionary)
	{
		foreach (string key in KeyValues)
		{
			// Dictionary.Add throws if a key is already registered, so each key can map to only
			// one parser.
			dictionary.Add(key, this);
		}
	}
}

/// <summary>
/// Writes rows of samples into an 8bpp indexed bitmap whose palette is a gray ramp, so each index
/// byte is also its gray level.
/// </summary>
internal sealed class IndexedImageRenderer : ImageFilterBase
{
	/// <summary>
	/// Receives converter.Filter output in ProcessMasked; sized to GetHeight(), the row length used
	/// by CopyPixels.
	/// </summary>
	private readonly double[] rowValues;

	public IndexedImageRenderer(ImageResourceBase source, int width, int height, int bitsPerComponent, IElementVisitor2 visitor, IVectorSource vectorSource, IIndexSource indexSource, bool transparent, double scaleX, double scaleY)
		: base(source, width, height, bitsPerComponent, PixelFormat.Format8bppIndexed, visitor, vectorSource, indexSource, scaleX, scaleY)
	{
		ColorPalette palette = ((Image)GetBitmap()).Palette;
		Color[] entries = palette.Entries;
		for (int i = 0; i < 256; i++)
		{
			// Entry i is gray i; with transparent the alpha is also i, e.g. index 128 becomes
			// ARGB(128,128,128,128), otherwise alpha stays 255.
			entries[i] = Color.FromArgb(transparent ? i : 255, i, i, i);
		}
		if (source.GetImageStream() != null)
		{
			int bitCount = source.GetImageStream().GetSm().GetBitsPerComponent();
			FillLowBitPalette(bitCount, entries, transparent);
		}
		((Image)GetBitmap()).Palette = palette;
		outputByte = new byte[1];
		rowBuffer = new byte[GetHeight()];
		rowValues = new double[GetHeight()];
	}

	private void FillLowBitPalette(int bitCount, Color[] palette, bool transparent)
	{
		// Only 2- and 4-bit samples get a short ramp; any other depth keeps the 256-level ramp.
		if (bitCount == 4 || bitCount == 2)
		{
			int i, value, j;
			int levels = 1 << bitCount;
			// For 4 bits there are 16 levels and step = 255/15 = 17, so indexes run 0, 17 … 255; 2
			// bits gives 0, 85, 170, 255.
			int step = 255 / (levels - 1);
			for (i = 0; i < levels; i++)
			{
				value = i * step;
				palette[i] = Color.FromArgb(transparent ? value : 255, value, value, value);
			}
			// Indexes beyond the ramp become fully transparent black.
			for (j = levels; j < 256; j++)
			{
				palette[j] = Color.FromArgb(0, 0, 0, 0);
			}
		}
	}

	protected override byte[] Process(double[] values)
	{
		double[] array = converter.Subtract(values, colorValues);
		// Only the first component is kept, scaled from 0..1 and truncated, so 0.5 becomes 127.
		outputByte[0] = (byte)(array[0] * 255.0);
		return outputByte;
	}

	protected override byte[] Process(byte[] values)
	{
		return converter.Subtract(values, outputByte);
	}

	protected override byte[] ProcessMasked(double[] values, byte[] output, int count)
	{
		double[] array = converter.Filter(values, rowValues, count);
		for (int i = 0; i < count; i++)
		{
			// Each filtered value is scaled to 0..255 and truncated.
			output[i] = (byte)(array[i] * 255.0);
		}
		return output;
	}

	protected override byte[] ProcessMasked(byte[] values, byte[] output, int count)
	{
		return converter.Filter(values, output, count);
	}

	public override void CopyPixels(byte[] srcarr, Span<byte> dstarr, Span<byte> mask)
	{
		// Used as the byte count handed to each pixel copy.
		int componentCount = imageResource.ComputeMaxValue();
		if (isMasked && primarySource != null)
		{
			byte[] indexes = Indexes;
			for (int i = 0; i < GetHeight(); i++)
			{
				// When scaleFactor is not 1, the pixel index maps into the mask and is clamped to
				// maskWidth - 1; with scale 0.5, pixel 7 reads bit 3. Pixels whose bit is clear
				// keep their old dstarr value.
				if (TestBit(scaleFactor == 1.0 ? i : Math.Min((int)(i * scaleFactor), maskWidth - 1), mask))
				{
					CopyComponent(i, componentCount, srcarr, indexes, dstarr);
				}
			}
			return;
		}
		if (isMasked && alphaMask != null)
		{
			// The whole row is looked up first, then each pixel is blended with its alpha byte
			// before writing.
			byte[] array = ApplyMaskedLookup(srcarr, rowBuffer, GetHeight());
			for (int i = 0; i < GetHeight(); i++)
			{
				int offset = i * componentCount;
				int maskIndex = scaleFactor == 1.0 ? i : Math.Min((int)(i * scaleFactor), maskWidth - 1);
				byte alpha = mask[maskIndex];
				BlendPixel(array, alpha, offset);
				WritePixel(offset, array[offset], dstarr);
			}
			return;
		}
		if (colorKeyMask != null)
		{
			byte[] indexes = Indexes;
			for (int i = 0; i < GetHeight(); i++)
			{
				// Pixels whose components fall inside the color key are skipped, leaving dstarr
				// unchanged there.
				if (!InRange(i, componentCount, srcarr, colorKeyMask))
				{
					CopyComponent(i, componentCount, srcarr, indexes, dstarr);
				}
			}
			return;
		}
		byte[] result = ApplyMaskedLookup(srcarr, rowBuffer, GetHeight());
		for (int i = 0; i < GetHeight(); i++)
		{
			WritePixel(i, result[i], dstarr);
		}
	}

	private void CopyComponent(int index, int count, Span<byte> source, byte[] buffer, Span<byte> target)
	{
		// Copies count source bytes starting at index into the scratch buffer and writes the first
		// lookup result.
		source.Slice(index, count).CopyTo(buffer);
		byte[] array = ApplyLookup(buffer);
		WritePixel(index, array[0], target);
	}

	private void WritePixel(int index, byte value, Span<byte> target)
	{
		// Only 255, the white entry of the ramp, is left out of nonOpaqueCount.
		if (value != byte.MaxValue)
		{
			nonOpaqueCount++;
		}
		target[index] = value;
	}
}

/// <summary>
/// Turns move, line and curve calls into figures inside a GraphicsPath2, tracking the pen position
/// in currentPoint.
/// </summary>
internal sealed class PathShape2 : IPathBuilder7, IProducer<GraphicsPath2>
{
	private PointF currentPoint;

	private GraphicsPath2 path;

	/// <summary>
	/// Null after MoveTo or CloseFigure, so the next segment starts a fresh ClosedPath.
	/// </summary>
	private ClosedPath currentFigure;

	public PathShape2()
	{
		path = new GraphicsPath2();
	}

	public PathShape2(float x, float y)
		: this()
	{
		currentPoint = new PointF(x, y);
	}

	private PathShape2(GraphicsPath2 path, float x, float y)
	{
		this.path = path;
		currentPoint = new PointF(x, y);
	}

	private void AddSegment(Node5 segment)
	{
		// Figures are created lazily, so a MoveTo with no segments after it adds nothing to the
		// path.
		if (currentFigure == null)
		{
			currentFigure = new ClosedPath();
			path.AddChild(currentFigure);
		}
		currentFigure.AddChild(segment);
	}

	public GraphicsPath2 Produce()
	{
		return path;
	}

	public void SetSegments(GraphicsPath2 value)
	{
		path = value;
	}

	public void Transform(IMatrix matrix)
	{
		if (matrix != null)
		{
			// Only the path is transformed; currentPoint keeps its untransformed value.
			path.ApplyMatrix(GraphicsConverter.ToBounds(matrix));
		}
	}

	public void CloseFigure()
	{
		if (currentFigure != null)
		{
			currentFigure.SetClosed(true);
			// Detaching means later segments go into a new figure; a second call does nothing.
			currentFigure = null;
		}
	}

	public IPathBuilder7 Clone()
	{
		// The clone keeps the pen position but no open figure, so its next segment starts a new
		// figure.
		return new PathShape2(path.DeepCopy(), GetX(), GetLength());
	}

	public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
	{
		CubicBezier bezier = default(CubicBezier);
		bezier.SetControlPoint1(new PointF(x1, y1));
		bezier.SetControlPoint2(new PointF(x2, y2));
		bezier.SetEndPoint(new PointF(x3, y3));
		// Each curve starts at the pen and moves the pen to its end point.
		bezier.SetStartPoint(currentPoint);
		PathShape3 segment = new PathShape3(bezier);
		AddSegment(segment);
		currentPoint.X = x3;
		currentPoint.Y = y3;
	}

	public void QuadTo(float x1, float y1, float x2, float y2)
	{
		// The pen position becomes the first control point and the given points the second control
		// and end point.
		CurveTo(GetX(), GetLength(), x1, y1, x2, y2);
	}

	public void CurveToEnd(float x1, float y1, float x3, float y3)
	{
		CurveTo(x1, y1, x3, y3, x3, y3);
	}

	public void AddRect(float x, float y, float width, float height)
	{
		// Adds three sides starting from the current pen: pen at (0,0) with AddRect(0,0,10,5)
		// gives (0,0)-(10,0)-(10,5)-(0,5); the fourth side appears only if CloseFigure is called.
		LineTo(x + width, y);
		LineTo(x + width, y + height);
		LineTo(x, y + height);
	}

	public void MoveTo(float x, float y)
	{
		// Ends the current figure without closing it.
		currentFigure = null;
		currentPoint.X = x;
		currentPoint.Y = y;
	}

	public void LineTo(float x, float y)
	{
		PointPath segment = new PointPath(new PointF(GetX(), GetLength()), new PointF(x, y));
		AddSegment(segment);
		currentPoint.X = x;
		currentPoint.Y = y;
	}

	public void AddPath(IPathBuilder7 other)
	{
		// other must be a PathShape2; otherwise the as-cast yields null and Produce throws
		// NullReferenceException.
		GraphicsPath2 otherPath = (other as PathShape2).Produce();
		for (int i = 0; i < otherPath.GetChildCount(); i++)
		{
			path.AddChild(otherPath[i]);
		}
		// An empty other path still passes its pen position on.
		if (otherPath.GetChildCount() == 0)
		{
			MoveTo(other.GetX(), other.GetLength());
		}
	}

	public void SetFillRule(int segments)
	{
		if (path == null)
		{
			return;
		}
		for (int i = 0; i < path.GetChildCount(); i++)
		{
			// Only ClosedPath children are flattened, each using segments as its segment count.
			if (path[i] is ClosedPath figure)
			{
				figure.FlattenToPolyline(segments);
			}
		}
	}

	public float GetLength()
	{
		return currentPoint.Y;
	}

	public float GetX()
	{
		return currentPoint.X;
	}

	public FillRule5 GetBounds6()
	{
		FillMode fillMode = path.GetFillRule();
		// Alternate maps to EvenOdd and Winding to NonZeroWinding; any other mode throws.
		if (fillMode == FillMode.Alternate)
		{
			return FillRule5.EvenOdd;
		}
		if (fillMode == FillMode.Winding)
		{
			return FillRule5.NonZeroWinding;
		}
		throw new ArgumentOutOfRangeException();
	}

	public void SetBounds(FillRule5 value)
	{
		if (value == FillRule5.EvenOdd)
		{
			path.SetFillRule(FillMode.Alternate);
			return;
		}
		if (value == FillRule5.NonZeroWinding)
		{
			path.SetFillRule(FillMode.Winding);
			return;
		}
		throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581115400));
	}

	public IBox4 GetSegments()
	{
		PathRecorder3 recorder = new PathRecorder3();
		// Bounds come from replaying the path into a recorder and measuring the recorded result.
		path.Accept(recorder);
		RectangleF bounds = recorder.GetPath().GetBounds();
		return ObjectFactory6.CreateColor(bounds.X, bounds.Y, bounds.Width, bounds.Height, RenderFlags2.Normalized);
	}

	public bool ContainsPoint(float x, float y)
	{
		throw new NotSupportedException();
	}

	public bool IsEmpty()
	{
		return false;
	}

	public bool IsClosed()
	{
		// True only when the path holds no figures.
		return path.GetChildCount() == 0;
	}
}

/// <summary>
/// Caches two resource streams per thread, opened lazily from the assembly that defines
/// MetricsSource.
/// </summary>
internal class ResourceStreams
{
	/// <summary>
	/// ThreadStatic gives each thread its own stream; field initializers would run only once, hence
	/// the lazy null checks.
	/// </summary>
	[ThreadStatic]
	private static Stream mainStream;

	[ThreadStatic]
	private static Stream resourceStream;

	protected static Stream OpenResourceStream()
	{
		// After the first open, every later call on this thread returns the same Stream, with its
		// position wherever the last reader left it.
		if (resourceStream == null)
		{
			string name = StringDecoder2.GetString(1580865930);
			Assembly assembly = typeof(MetricsSource).GetTypeInfo().Assembly;
			resourceStream = Environment2.OpenResource(name, StringDecoder2.GetString(1580498722), assembly);
		}
		return resourceStream;
	}

	protected static Stream OpenMainResourceStream()
	{
		if (mainStream == null)
		{
			string name = StringDecoder2.GetString(1580865955);
			Assembly assembly = typeof(MetricsSource).GetTypeInfo().Assembly;
			mainStream = Environment2.OpenResource(name, StringDecoder2.GetString(1580498722), assembly);
		}
		return mainStream;
	}
}

internal sealed class NameList3 : List<string>
{
	public void AddName(string name)
	{
		Add(name);
	}
}

/// <summary>
/// Reverses the three bytes of each pixel, so RGB order becomes BGR and back.
/// </summary>
internal sealed class RgbSwapFilter : PixelSource
{
	public override void CopyPixels(byte[] srcarr, Span<byte> dstarr, Span<byte> mask)
	{
		if (isMasked && primarySource != null)
		{
			for (int i = 0; i < GetHeight(); i++)
			{
				int offset = i * 3;
				// Uses the same mask-index scaling and clamping as the indexed filter.
				if (TestBit(scaleFactor == 1.0 ? i : Math.Min((int)(i * scaleFactor), maskWidth - 1), mask))
				{
					SwapPixel(offset, srcarr, dstarr);
				}
			}
			return;
		}
		for (int i = 0; i < GetHeight(); i++)
		{
			int offset = i * 3;
			SwapPixel(offset, srcarr, dstarr);
		}
	}

	private void SwapPixel(int offset, byte[] source, Span<byte> target)
	{
		// All three bytes are read before any write, so the swap holds even when target shares
		// memory with source.
		byte b = source[offset + 2];
		byte b2 = source[offset + 1];
		byte b3 = source[offset];
		// A pixel counts as non-opaque unless all three bytes are 255.
		if (b != byte.MaxValue || b2 != byte.MaxValue || b3 != byte.MaxValue)
		{
			nonOpaqueCount++;
		}
		target[offset + 2] = b3;
		target[offset + 1] = b2;
		target[offset] = b;
	}
}
