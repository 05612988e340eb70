/*
 * Reads a header record holding two bounding rectangles, several skipped fields and the reference
 * device size in pixels and millimetres. The second rectangle, in hundredths of a millimetre, is
 * converted to device pixels, and the device fields also yield horizontal and vertical DPI. Read
 * must be called before the getters return anything but empty values.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class PlaceableHeaderReader
{
	private Rectangle bounds = Rectangle.Empty;

	private RectangleF boundsF = RectangleF.Empty;

	private int devicePixelsX = 0;

	private int devicePixelsY = 0;

	private int deviceMillimetersX = 0;

	private int deviceMillimetersY = 0;

	internal PlaceableHeaderReader()
	{
	}

	internal void Read(BinaryReader reader)
	{
		reader.ReadUInt32();
		long position = reader.ReadUInt32();
		int left = reader.ReadInt32();
		int top = reader.ReadInt32();
		int right = reader.ReadInt32();
		int bottom = reader.ReadInt32();
		bounds = Rectangle.FromLTRB(left, top, right, bottom);
		left = reader.ReadInt32();
		top = reader.ReadInt32();
		right = reader.ReadInt32();
		bottom = reader.ReadInt32();
		boundsF = RectangleF.FromLTRB(left, top, right, bottom);
		reader.ReadUInt32();
		reader.ReadUInt32();
		reader.ReadUInt32();
		reader.ReadUInt32();
		reader.ReadUInt16();
		reader.ReadUInt16();
		reader.ReadUInt32();
		reader.ReadUInt32();
		reader.ReadUInt32();
		devicePixelsX = reader.ReadInt32();
		devicePixelsY = reader.ReadInt32();
		deviceMillimetersX = reader.ReadInt32();
		deviceMillimetersY = reader.ReadInt32();
		boundsF = new RectangleF(ToPixels(boundsF.X, deviceMillimetersX, devicePixelsX), ToPixels(boundsF.Y, deviceMillimetersY, devicePixelsY), ToPixels(boundsF.Width, deviceMillimetersX, devicePixelsX), ToPixels(boundsF.Height, deviceMillimetersY, devicePixelsY));
		// The stream is moved to the offset read from the second field, skipping the unread
		// remainder of the record.
		reader.BaseStream.Position = position;
	}

	private int ToPixels(float value, int millimeters, int pixels)
	{
		// Converts hundredths of a millimetre to pixels: 2540 on a device of 1920 pixels across
		// 508 mm gives 2540*1920/50800 = 96.
		return (int)Math.Round(value * (float)pixels / ((float)millimeters * 100f));
	}

	internal Rectangle Bounds()
	{
		return bounds;
	}

	internal RectangleF BoundsF()
	{
		return boundsF;
	}

	internal float HorizontalDpi()
	{
		// Pixels per inch: 1920 pixels over 508 mm is 1920 / 20 = 96.
		return (float)((double)devicePixelsX / ((double)deviceMillimetersX / 25.4));
	}

	internal float VerticalDpi()
	{
		return (float)((double)devicePixelsY / ((double)deviceMillimetersY / 25.4));
	}
}
