/*
 * Classifies an image stream into a BoxKind on construction and immediately reads the headers that
 * kind needs. Enhanced kinds get a FrameHeader; other kinds get a HeaderReader, preceded by a
 * MetricsHeader for Placeable only. Bounds, size, unit and object-count queries read from
 * whichever header was loaded. Standard streams have their bounds computed through a BoundsVisitor
 * and BoundsTracker2, and the result is cached. readEnd keeps the stream position where header
 * reading stopped.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;

internal sealed class PageBoxReader
{
	private readonly Stream stream;
	private readonly BoxKind kind;
	private HeaderReader header;
	private MetricsHeader metricsHeader;
	private FrameHeader frameHeader;
	private int readEnd;
	private RectangleF bounds = RectangleF.Empty;
	public PageBoxReader(Stream imageStream)
	{
		stream = imageStream;
		kind = ImageUtilities.ClassifyVectorKind(imageStream);
		ReadHeaders();
	}
	/// <summary>
	/// A Placeable stream whose metrics header has no area reports these 1280 by 1024 bounds.
	/// </summary>
	public static readonly RectangleF DefaultBounds = new RectangleF(0, 0, 1280, 1024);
	public static SizeF DefaultSize = new SizeF(1280, 1024);
	private void ReadHeaders()
	{
		// Rewinding makes headers read from the start whatever the caller's position, which
		// requires a seekable stream.
		stream.Position = 0;
		BinaryReader reader = new BinaryReader(stream);
		if (IsKindThreeOrLater())
		{
			frameHeader = new FrameHeader();
			frameHeader.Read(reader);
		}
		else
		{
			if (IsKindTwo())
			{
				metricsHeader = new MetricsHeader();
				metricsHeader.ReadFrom(reader);
			}
			header = new HeaderReader();
			header.ReadHeader(reader);
		}
		readEnd = (int)stream.Position;
	}
	internal Stream GetStream()
	{
		return stream;
	}
	internal int GetReadEnd()
	{
		return readEnd;
	}
	internal BoxKind GetKind()
	{
		return kind;
	}
	internal bool IsKindTwo()
	{
		return kind == BoxKind.Placeable;
	}
	internal bool IsKindThree()
	{
		return kind == BoxKind.Enhanced;
	}
	internal bool IsKindFive()
	{
		return kind == BoxKind.EnhancedPlus;
	}
	internal bool IsKindFour()
	{
		return kind == BoxKind.EnhancedDual;
	}
	internal bool IsKindFourOrFive()
	{
		return IsKindFive() || IsKindFour();
	}
	internal bool IsKindThreeOrLater()
	{
		return IsKindThree() || IsKindFourOrFive();
	}
	internal float GetUnitWidth()
	{
		// Standard and Placeable kinds use a resolution as the unit: 96, or the Placeable header's
		// advance width. Enhanced kinds use the frame's millimetre size. Any other kind throws.
		switch (kind)
		{
			case BoxKind.Standard:
			case BoxKind.Placeable:
				return GetResolution();
			case BoxKind.Enhanced:
			case BoxKind.EnhancedDual:
			case BoxKind.EnhancedPlus:
				return frameHeader.GetWidthMillimeters();
			default:
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580866361));
		}
	}
	internal float GetUnitHeight()
	{
		switch (kind)
		{
			case BoxKind.Standard:
			case BoxKind.Placeable:
				return GetResolution();
			case BoxKind.Enhanced:
			case BoxKind.EnhancedDual:
			case BoxKind.EnhancedPlus:
				return frameHeader.GetHeightMillimeters();
			default:
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580866361));
		}
	}
	public RectangleF GetBounds()
	{
		switch (kind)
		{
			case BoxKind.Standard:
				return ComputeBounds();
			case BoxKind.Placeable:
				// Only Placeable loads metricsHeader, so this branch is the only one that reads
				// it.
				if (metricsHeader.HasArea())
				{
					return metricsHeader.GetBounds();
				}
				else
				{
					return DefaultBounds;
				}
			case BoxKind.Enhanced:
			case BoxKind.EnhancedDual:
			case BoxKind.EnhancedPlus:
				return frameHeader.GetScaledFrame();
			default:
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580866361));
		}
	}
	public SizeF GetSize()
	{
		return GetBounds().Size;
	}
	public SizeF GetScaledSize()
	{
		SizeF orig = GetSize();
		// Width and height are converted separately, each with its own unit from GetUnitWidth and
		// GetUnitHeight as the second argument.
		SizeF ppi = new SizeF((float)UnitConversion.PixelsToPointsAtDpi((double)orig.Width, (double)GetUnitWidth()), (float)UnitConversion.PixelsToPointsAtDpi((double)orig.Height, (double)GetUnitHeight()));
		return ppi;
	}
	internal int GetObjectCount()
	{
		if (IsKindThreeOrLater())
		{
			// Enhanced kinds report zero because they load no HeaderReader.
			return 0;
		}
		return header.GetEntryCount();
	}
	private float GetResolution()
	{
		if (IsKindTwo())
		{
			return metricsHeader.GetAdvanceWidth();
		}
		// Standard streams have no metrics header and use 96.
		return 96;
	}
	private RectangleF ComputeBounds()
	{
		// bounds starts out Empty, so the first call computes it and later calls reuse it. A
		// computed rectangle with zero or negative width or height is still Empty, so it is
		// recomputed on every call.
		if (bounds.IsEmpty)
		{
			BoundsVisitor drawer = new BoundsVisitor();
			BoundsTracker2 tracker = new BoundsTracker2(drawer);
			drawer.Initialize(this, tracker, new FlagHolder());
			bounds = tracker.GetBounds();
		}
		return bounds;
	}
	public byte[] ToBytes()
	{
		// Enhanced kinds return null. Other kinds are emitted through an EmbeddedDataRecord with
		// no renderer.
		if (IsKindThreeOrLater())
		{
			return null;
		}
		EmbeddedDataRecord rawEmitter = new EmbeddedDataRecord();
		rawEmitter.Initialize(this, (GraphicsRendererBase)null, new FlagHolder());
		return rawEmitter.GetData();
	}
}
