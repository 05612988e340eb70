/*
 * Fills a ForeignData from the binary shape list. A Foreign section whose byte 36 is 2 supplies
 * the object type, icon flag and size. The OLE payload is joined from the OleData segments in list
 * order. Execute2 runs the type read before the payload read.
 */
using System;

using Aspose.Diagram;

internal sealed class ForeignDataLoader : ExecutableStep
{
	private ForeignData foreignData;

	private ShapeList4 shapes;

	private byte[] header;

	public ForeignDataLoader(ForeignData data, BlockSegment segment, ShapeList4 shapeList)
		: base(data.GetParent())
	{
		foreignData = data;
		header = segment.GetData();
		shapes = shapeList;
	}

	protected override void Execute2()
	{
		ReadForeignType();
		ReadOleData();
	}

	private void ReadForeignType()
	{
		BlockSegment section = shapes.FindShapeOfKind(VisioSectionType.Foreign);
		if (section != null)
		{
			if (section.GetData()[36] == 2)
			{
				ReadObjectInfo(section.GetData());
			}
		}
	}

	private void ReadObjectInfo(byte[] data)
	{
		foreignData.ForeignType = ForeignType.Object;
		int num = BinaryConverter.ReadInt32(data, 38);
		// ORs the value shifted right by one byte with its low byte, then shifts the result back
		// left by one byte. For example, 0x1234 gives (0x12 | 0x34) << 8 = 0x3600.
		num = (num >> 8 | (byte)num) << 8;
		foreignData.ObjectType = (ObjectType)num;
		// A nonzero byte gives BOOL value 2; zero gives 1.
		foreignData.ShowAsIcon = (BOOL)((data[42] != 0) ? 2 : 1);
		foreignData.ObjectWidth = BinaryConverter.ReadDoubleValue(data, 43);
		foreignData.ObjectHeight = BinaryConverter.ReadDoubleValue(data, 51);
	}

	private void ReadOleData()
	{
		int num = BinaryConverter.ReadInt32(header, 8);
		ShapeList4 segments = shapes.SelectShapesOfKind(VisioSectionType.OleData);
		long available = 0;
		foreach (BlockSegment item in segments)
		{
			available += item.GetData().Length;
		}
		// The length from header offset 8 is clamped to the range from 0 to the total bytes in the
		// segments. A bad header therefore yields a short or empty array rather than an overrun.
		if (num < 0)
		{
			num = 0;
		}
		else if (num > available)
		{
			num = (int)available;
		}
		byte[] array = new byte[num];
		int num2 = num;
		int i = 0;
		foreach (BlockSegment item in segments)
		{
			if (num2 <= 0)
			{
				break;
			}
			byte[] stream = item.GetData();
			int num3 = (stream.Length <= num2) ? stream.Length : num2;
			Array.Copy(stream, 0, array, i, num3);
			i += num3;
			num2 -= num3;
		}
		foreignData.Value = array;
	}
}
