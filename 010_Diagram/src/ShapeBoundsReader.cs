/*
 * Reads a fixed binary header: an integer bounds rectangle, a frame rectangle rescaled into device
 * units, and device and millimetre sizes that give the resolution. When done, it seeks to the
 * absolute offset held in the header's second uint.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class ShapeBoundsReader
{
	private Rectangle bounds;

	private RectangleF frame;

	private int deviceWidth;

	private int deviceHeight;

	private int millimetersWidth;

	private int millimetersHeight;

	internal ShapeBoundsReader()
	{
	}

	internal void ReadFrom(BinaryReader reader)
	{
		// The first uint is skipped; the second is the offset the stream is moved to at the end.
		reader.ReadUInt32();
		uint num = reader.ReadUInt32();
		int num2 = reader.ReadInt32();
		int num3 = reader.ReadInt32();
		int num4 = reader.ReadInt32();
		int num5 = reader.ReadInt32();
		this.bounds = Rectangle.FromLTRB(num2, num3, num4, num5);
		num2 = reader.ReadInt32();
		num3 = reader.ReadInt32();
		num4 = reader.ReadInt32();
		num5 = reader.ReadInt32();
		this.frame = RectangleF.FromLTRB((float)num2, (float)num3, (float)num4, (float)num5);
		// Skips 28 bytes of fields that are not kept.
		reader.ReadUInt32();
		reader.ReadUInt32();
		reader.ReadUInt32();
		reader.ReadUInt32();
		reader.ReadUInt16();
		reader.ReadUInt16();
		reader.ReadUInt32();
		reader.ReadUInt32();
		reader.ReadUInt32();
		this.deviceWidth = reader.ReadInt32();
		this.deviceHeight = reader.ReadInt32();
		this.millimetersWidth = reader.ReadInt32();
		this.millimetersHeight = reader.ReadInt32();
		// Each frame value is multiplied by the device size and divided by the millimetre size
		// times 100. For example, X 2540 with device width 1000 and 254 millimetres becomes
		// 2540*1000/25400 = 100.
		this.frame = new RectangleF((float)this.Scale(this.frame.X, this.millimetersWidth, this.deviceWidth), (float)this.Scale(this.frame.Y, this.millimetersHeight, this.deviceHeight), (float)this.Scale(this.frame.Width, this.millimetersWidth, this.deviceWidth), (float)this.Scale(this.frame.Height, this.millimetersHeight, this.deviceHeight));
		reader.BaseStream.Position = num;
	}

	private int Scale(float value, int millimeters, int device)
	{
		return (int)Math.Round((double)(value * (float)device / ((float)millimeters * 100f)));
	}

	internal Rectangle GetBounds()
	{
		return this.bounds;
	}

	internal RectangleF GetScaledBounds()
	{
		return this.frame;
	}

	internal float GetDpiX()
	{
		// Device units per inch: 1000 units across 254 mm, which is 10 inches, gives 100.
		return (float)((double)this.deviceWidth / ((double)this.millimetersWidth / 25.4));
	}

	internal float GetDpiY()
	{
		return (float)((double)this.deviceHeight / ((double)this.millimetersHeight / 25.4));
	}
}
