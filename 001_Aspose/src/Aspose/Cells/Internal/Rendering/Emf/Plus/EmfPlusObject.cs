/*
 * Defines EMF+ object records and their concrete kinds: font, image, path, brush, pen and string
 * format. Each writeData first calls writeHeader, which writes id 0x4008, a flags word with the
 * object type in the high byte and the object id in the low byte, and then the total and data
 * sizes from getDataSize. After that, the kind writes VERSION and its own fields. getDataSize must
 * equal the bytes written after the header, because both the header and size() depend on it.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{

	using System;
	internal abstract class EmfPlusObject:EmfPlusRecord
	{
		internal static readonly int VERSION = unchecked((int) 0xDBC01002);
		/// <summary>
		/// Narrowed to one byte so it fits the low byte of the flags word. Ids above 255 wrap, so
		/// 257 becomes 1.
		/// </summary>
		private byte objectId;

		public abstract int getType();
		public abstract int getDataSize();

		public EmfPlusObject(int objectId)
		{
			this.objectId = (byte) objectId;
		}

		public override int getId()
		{
			return 0x4008;
		}

		public override int size()
		{
			return 12 + getDataSize();
		}

		public int writeHeader(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x4008);
			boos.writeWORD((this.getType() << 8)|this.objectId);
			int DATA_SIZE = getDataSize();
			boos.writeDWORD(DATA_SIZE + 12);
			boos.writeDWORD(DATA_SIZE);
			return DATA_SIZE + 12;
		}
	}

	internal class EmfPlusObjectFont:EmfPlusObject
	{
		private float emSize;
		private int sizeUnit;
		private int styleFlags;
		private String familyName;

		public EmfPlusObjectFont(int fontId, float emSize, int sizeUnit, int styleFlags, String familyName):base(fontId)
		{
			this.emSize = emSize;
			this.sizeUnit = sizeUnit;
			this.styleFlags = styleFlags;
			this.familyName = familyName;
		}

		public override int getType()
		{
			return 0x06;
		}

		/// <summary>
		/// 24 fixed bytes plus the UTF-16 name padded to 4 bytes. For example, "abc" gives 24 + 2 +
		/// 6 = 32.
		/// </summary>
		public override int getDataSize()
		{
			return 24 + ((familyName.Length & 1)!=0 ? 2 : 0) + familyName.Length*2;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			int size = writeHeader(boos);
			boos.writeDWORD(VERSION);
			boos.writeFLOAT(emSize);
			boos.writeDWORD(sizeUnit);
			boos.writeDWORD(styleFlags);
			boos.writeDWORD(0); // reserved
			boos.writeDWORD(familyName.Length);
			boos.writeWCHAR(familyName);
			if ((familyName.Length&1)!=0)
			{
				boos.writeWORD(0);
			}
			return size;
		}
	}

	internal class EmfPlusObjectImage:EmfPlusObject
	{
		private EmfPlusImageData data;

		public EmfPlusObjectImage(int imageId, EmfPlusImageData data):base(imageId)
		{
			this.data = data;
		}

		public override int getType()
		{
			return 0x05;
		}

		public override int getDataSize()
		{
			// The 8 bytes cover VERSION and the image type written before the image data.
			return 8 + data.size();
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			int size = writeHeader(boos);
			boos.writeDWORD(VERSION);
			boos.writeDWORD(data.getImageDataType());
			data.writeData(boos);
			return size;
		}
	}

	internal class EmfPlusObjectPath:EmfPlusObject
	{
		private int flags;
		private readonly float[] pointsX;
		private readonly float[] pointsY;
		private readonly byte[] types;

		private readonly int pCount;

		public EmfPlusObjectPath(int id, float[] pointsX, float[] pointsY, byte[] types, int pCount):base(id)
		{
			this.pCount = pCount;
			this.pointsX = pointsX;
			this.pointsY = pointsY;
			this.types = types;
			flags = 0;
		}

		public override int getType()
		{
			return 0x03;
		}

		public override int getDataSize()
		{
			// The 12 bytes cover VERSION, the count, and the flags. Then come one type byte per
			// point padded to 4, and point bytes chosen by flags, which is 0 here, so 8 per point.
			// Three points give 12 + 3 + 1 + 24 = 40.
			return 12 + pCount + ((4 - (pCount%4))%4) + pCount*((flags&0x0800)!=0 ? 2 : ((flags&0x4000)!=0 ? 4 : 8));
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			int size = writeHeader(boos);
			boos.writeDWORD(VERSION);
			boos.writeDWORD(pCount);
			boos.writeWORD(flags);
			boos.writeWORD(0);

			// Points are interleaved x,y floats, matching the 8 bytes per point counted for flags
			// 0.
			for (int j = 0; j < pCount; j++)
			{
				boos.writeFLOAT(pointsX[j]);
				boos.writeFLOAT(pointsY[j]);
			}
			// Only the first pCount type bytes are written, followed by zero padding to a 4-byte
			// boundary.
			boos.writeByte(types, 0, pCount);
			for (int i = (4 - (pCount%4))%4; i > 0; i--)
			{
				boos.writeBYTE(0);
			}
			return size;
		}
	}

	internal class EmfPlusObjectBrush:EmfPlusObject
	{
		private EmfPlusBrushData brushData;

		public EmfPlusObjectBrush(int objectId, EmfPlusBrushData brushData):base(objectId)
		{
			this.brushData = brushData;
		}

		public override int getType()
		{
			return 0x01;
		}

		public override int getDataSize()
		{
			// The 8 bytes cover VERSION and the brush type ahead of the brush data.
			return 8 + brushData.size();
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			int size = writeHeader(boos);
			boos.writeDWORD(VERSION);
			boos.writeDWORD(brushData.getBrushType());
			brushData.writeData(boos);
			return size;
		}
	}

	internal class EmfPlusObjectPen:EmfPlusObject
	{
		private EmfPlusPenData penData;
		public readonly EmfPlusBrushData brushData;

		public EmfPlusObjectPen(int id, EmfPlusPenData penData, EmfPlusBrushData brushData):base(id)
		{
			this.penData = penData;
			this.brushData = brushData;
		}

		public override int getType()
		{
			return 0x02;
		}

		public override int getDataSize()
		{
			// The 16 bytes cover the two VERSION values, the zero DWORD before the pen data, and
			// the brush type.
			return 16 + penData.size() + brushData.size();
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			int size = writeHeader(boos);
			boos.writeDWORD(VERSION);
			boos.writeDWORD(0);
			penData.writeData(boos);
			boos.writeDWORD(VERSION);
			boos.writeDWORD(brushData.getBrushType());
			brushData.writeData(boos);
			return size;
		}
	}

	internal class EmfPlusObjectStringFormat:EmfPlusObject
	{
		public EmfPlusObjectStringFormat(int id):base(id)
		{
		}

		public override int getType()
		{
			return 0x07;
		}

		/// <summary>
		/// Fixed at VERSION plus 14 DWORD or float values written below: 15 * 4 = 60 bytes.
		/// </summary>
		public override int getDataSize()
		{
			return 60;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			int size = writeHeader(boos);
			boos.writeDWORD(VERSION);
			boos.writeDWORD(0x00004C04);
			boos.writeDWORD(0);
			boos.writeDWORD(0);
			boos.writeDWORD(0);

			boos.writeDWORD(1);
			boos.writeDWORD(0);
			boos.writeFloat(0);
			boos.writeDWORD(0);
			boos.writeFloat(0);
			boos.writeFloat(0);
			boos.writeFloat(1);
			boos.writeDWORD(0);

			boos.writeDWORD(0);
			boos.writeDWORD(0);
			return size;
		}
	}
}
