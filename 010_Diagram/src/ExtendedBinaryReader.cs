using System;
using System.Drawing;
using System.Drawing.Imaging;

/// <summary>
/// Reader for metafile records. Every coordinate and count element is stored as a 16-bit value and
/// widened on read.
/// </summary>
internal sealed class ExtendedBinaryReader : System.IO.BinaryReader
{
	internal ExtendedBinaryReader(System.IO.Stream input) : base(input)
	{
	}

    // Metafile Gdip...() function helpers
    internal Int32[] ReadCountedInts()
	{
		// The count prefix is a UInt16, so at most 65535 entries follow.
		UInt16 count = ReadUInt16();
		return ReadInts(count);
	}
	internal Int32[] ReadInts(Int32 count)
	{
		Int32[] value = new Int32[count];
		// Each entry is a signed Int16, sign-extended into Int32, so this consumes 2 * count
		// bytes.
		for (int i = 0; i < count; ++i)
			value[i] = ReadInt16();
		return value;
	}
    // The passed-in string is null terminated so we stop reading from the file as soon as
    // we see a '\0', even if CharCount has not been reached.
    internal String ReadFixedString(Int32 CharCount, System.Text.Encoding encoding)
	{
        Byte[] byteArray = new Byte[CharCount];
        Int32 CharactersRead = 0;
		while(CharactersRead < CharCount) {
            Byte b = ReadByte();
            if(b == '\0')
                break;
            byteArray[CharactersRead++] = b;
        }
        return encoding.GetString(byteArray, 0, CharactersRead).Trim('\0');
           
	}
	internal PointF ReadPointF()
	{
		// Y is stored before X in the record.
		Int16 Y = ReadInt16();
		Int16 X = ReadInt16();
		return new PointF(X, Y);
	}
	internal SizeF ReadSizeF()
	{
		// Height is stored before Width in the record.
		Int16 Height = ReadInt16();
		Int16 Width = ReadInt16();
		return new SizeF(Width, Height);
	}
    // Our rectangles in Metafiles are stored as 4  Int16
    internal RectangleF ReadRectangleLtrb()
    {
        Int32[] bounds = ReadInts(4);
        // Rect bounds are stored in reverse order:
        // bottom, right, top, left
        return RectangleF.FromLTRB(bounds[3], bounds[2], bounds[1], bounds[0]);
    }
    internal RectangleF ReadRectangleF()
    {
        Int32[] point_size = ReadInts(4);
        // This uses the same reversed layout: height, width, y, x. Stored 10, 20, 5, 7 gives a
        // rectangle at (7, 5) of size 20 x 10.
        return new RectangleF(point_size[3], point_size[2], point_size[1], point_size[0]);
    }
    internal Color ReadColor()
	{
		Byte r = ReadByte();
        Byte g = ReadByte();
        Byte b = ReadByte();
        ReadByte();	// this is the alpha byte from the Gdip...Color struct (1 byte R,G,B,A)
        return Color.FromArgb(r, g, b);
    }
    internal PointF[] ReadCountedPoints()
	{
		UInt16 count = ReadUInt16();

		return ReadPoints(count);
	}
	internal PointF[] ReadPoints(Int32 count)
	{
        // no need to check for count == 0
        PointF[] pts = new PointF[count];
        // Points here are X first, unlike ReadPointF, which reads Y first.
        for(Int32 i=0; i< count; i++) {
            pts[i].X = ReadInt16();
            pts[i].Y = ReadInt16();
        }
		return pts;
	}
	// count = number of entries in polycount
	// which = polycount entries
	// pts = x,y point list
	// we return an array of arrays of PointF. Each array is a polygon
	internal PointF[][] ReadCountedPolylines()
	{
		// All polygon point counts come first, then the points of every polygon, one after
		// another.
		UInt16 npolygons = ReadUInt16();

		PointF[][] polygons = new PointF[npolygons][];
        
		Int32[] polycounts = ReadInts(npolygons);

        for(Int32 i=0; i< npolygons; i++)
            polygons[i] = ReadPoints(polycounts[i]);

		return polygons;
	}

}
