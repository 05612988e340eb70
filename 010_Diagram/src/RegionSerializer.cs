/*
 * Converts between GDI+ regions and two other forms: a binary record of LTRB integer rectangles,
 * which is read into a Region, and a ShapeGeometry built from the region's scan rectangles.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class RegionSerializer
{
	private static readonly System.Drawing.Drawing2D.Matrix IdentityMatrix = new System.Drawing.Drawing2D.Matrix();

	public static System.Drawing.Region ReadRegion(BinaryReader reader)
	{
		// Of the four header words, only the third is kept, as the rectangle count; the rectangle
		// that follows them is read and dropped.
		reader.ReadUInt32();
		reader.ReadUInt32();
		uint count = reader.ReadUInt32();
		reader.ReadUInt32();
		ReadRectangle(reader);
		GraphicsPath path = new GraphicsPath();
		// A count of zero builds the Region from an empty path.
		for (int index = 0; index < count; index++)
		{
			path.AddRectangle(ReadRectangle(reader));
		}

		Region region = new Region(path);
		path.Dispose();
		return region;
	}

	private static RectangleF ReadRectangle(BinaryReader reader)
	{
		// The four integers are read in left, top, right, bottom order.
		return RectangleF.FromLTRB((float)reader.ReadInt32(), (float)reader.ReadInt32(), (float)reader.ReadInt32(), (float)reader.ReadInt32());
	}

	public static ShapeGeometry WriteRegion(System.Drawing.Region region)
	{
		ShapeGeometry geometry = new ShapeGeometry();
		RectangleF[] scans = region.GetRegionScans(IdentityMatrix);
		RectangleF[] array = scans;
		for (int index = 0; index < array.Length; index++)
		{
			RectangleF scan = array[index];
			geometry.Add2((GeometrySegment)GeometryPath.FromRectangle(scan));
		}

		return geometry;
	}

	private RegionSerializer()
	{
	}
}
