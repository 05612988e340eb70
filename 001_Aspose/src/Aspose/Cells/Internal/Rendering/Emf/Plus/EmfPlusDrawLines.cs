/*
 * Builds an EMF+ line-drawing record for a pen object id and a list of points. The constructor
 * packs the object id into one flags word together with bit 0x2000 when closed and bit 0x0800 when
 * relative. size and writeData both read those flags to choose the point encoding, so they must
 * stay in step.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	using System.Drawing;

	internal class EmfPlusDrawLines:EmfPlusRecord
	{
		private readonly Point[] points;
		private readonly int pCount; //points count
		private int flags;

		public EmfPlusDrawLines(int objectId, Point[] points, int pCount, bool relative, bool closed)
		{
			flags = objectId;
			if (closed)
			{
				flags |= 0x2000;
			}
			this.points = points;
			this.pCount = pCount;
			if (relative)
			{
				flags |= 0x0800;
			}
		}

		public override int getId()
		{
			return 0x400D;
		}

		/// <summary>
		/// Example: 3 float points give 12 + 4 + 3*8 = 40 bytes, and 3 relative points give 12 + 4
		/// + 3*2 = 22 bytes.
		/// </summary>
		public override int size()
		{
			// size is:
			// header (12 bytes)
			// 4 bytes - pCount
			// pCount * (2|4|8) bytes [x,y] for relative, compressed and float points
			return 12 + 4 + pCount * ((flags&0x0800)!=0 ? 2 : ((flags&0x4000)!=0 ? 4 : 8));
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x400D);
			boos.writeWORD(flags);
			int recordSize = size();
			boos.writeDWORD(recordSize);
			// The data size excludes the 12-byte record header.
			boos.writeDWORD(recordSize - 12);
			boos.writeDWORD(pCount);
			if ((flags&0x0800)!=0)
			{
				for (int j = 0; j < pCount; j++)
				{
					Point point = points[j];
					boos.writeBYTE((int) toPlusUnitX(point.X));
					boos.writeBYTE((int) toPlusUnitY(point.Y));
				}
			}
			else if ((flags&0x4000)!=0)
			{
				for (int j = 0; j < pCount; j++)
				{
					Point point = points[j];
					boos.writeWORD((int) toPlusUnitX(point.X));
					boos.writeWORD((int) toPlusUnitY(point.Y));
				}
			}
			else
			{
				for (int j = 0; j < pCount; j++)
				{
					Point point = points[j];
					boos.writeFLOAT(toPlusUnitX(point.X));
					boos.writeFLOAT(toPlusUnitY(point.Y));
				}
			}
			return recordSize;
		}

		/// <summary>
		/// Identity mapping, so coordinates are written unchanged.
		/// </summary>
		private float toPlusUnitX(int pu)
		{
			return pu;
		}

		private float toPlusUnitY(int pu)
		{
			return pu;
		}
	}
}
