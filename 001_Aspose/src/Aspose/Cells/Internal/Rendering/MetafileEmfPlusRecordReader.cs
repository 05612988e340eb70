using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// <see cref="MetafileStreamReader"/> derive class.
	/// provides a set of functions used to parse base type of EMF+ File.
	/// </summary>
	internal class MetafileEmfPlusRecordReader:MetafileEmfRecordReader
    {
        #region default constructor

        internal MetafileEmfPlusRecordReader( System.IO.Stream stream ):base(stream)
		{
		}

        #endregion

        #region Read Emf Plus Base Type

		/// <summary>
		/// Read the argb value of a <see cref="Color"/>.
		/// </summary>
		internal Color ReadPlusARGB()
		{
			// Bytes are read in stream order and passed to FromArgb reversed, so the fourth byte
			// is alpha and the first is blue. For example, bytes 10 20 30 FF give A=FF, R=30,
			// G=20, B=10.
			Byte a = ReadByte();
			Byte b = ReadByte();
            Byte c = ReadByte();
			Byte d = ReadByte();
		
			return Color.FromArgb( (int)d, (int)c, (int)b, (int)a );
		}

		/// <summary>
		/// Read a <see cref="RectangleF"/> from << MetafileStream >>.
		/// Note: the underlying (unmanaged) format of a rect is made of four FLOATs for left,top,width,height 
		/// </summary>
		internal RectangleF ReadPlusRectF()
		{
			Single left  = ReadSingle();
			Single top = ReadSingle();
			Single width = ReadSingle();
			Single height = ReadSingle();
		
			return new RectangleF( left, top, width, height );
		}

		/// <summary>
		/// Read a rectangle from << MetafileStream >>.
		/// Note: the unmanaged underlying format of a rect is made of four SHORTS for left,top,width,height 
		/// </summary>
		internal Rectangle ReadPlusRect()
		{
			// Each value is a signed 16-bit number widened to int, so the rectangle occupies 8
			// bytes rather than the 16 of the float form.
			Int32 left = ReadInt16();
			Int32 top = ReadInt16();
			Int32 width = ReadInt16();
			Int32 height = ReadInt16();

			return new Rectangle( left, top, width, height );
		}

		/// <summary>
		/// Read a PointF.
		/// </summary>
		internal PointF ReadPlusPointF()
		{
			Single x = ReadSingle();
			Single y = ReadSingle();

			return new PointF(x,y);
		}

		/// <summary>
		/// Read a Point.
		/// </summary>
		internal Point ReadPlusPoint()
		{
			Int32 x = ReadInt16();
			Int32 y = ReadInt16();
			return new Point( x, y);
		}
		
		/// <summary>
		/// Read a Point.
		/// </summary>
		internal Point ReadPlusPointR()
		{
			int x = ReadPlusInteger7Or15();
			int y = ReadPlusInteger7Or15();
			return new Point(x,y);
		}

		/// <summary>
		/// Read Int7 or Int15.
		/// </summary>
        private int ReadPlusInteger7Or15()
		{
			System.Console.WriteLine( "ReadPlusInteger7Or15" );
            
			// The top bit of the first byte selects the two-byte form. For example, 05 gives 5,
			// and 81 02 gives (1 << 8) + 2 = 258. Values are signed, so the result ranges over
			// -64..63 in one byte and -16384..16383 in two.
			byte a = ReadByte();
			bool b = ((a&0x80) >> 7) > 0;
			if( b )
			{
				byte c = ReadByte();
				return (int)( (((a&0x7F) << 8)+(c&0xFF)) << 17 >> 17 );
			}
			else
			{
				return (int)((a&0x7F) << 25 >> 25);
			}
		
		}

		/// <summary>
		/// Read a rect data from EMF 
		/// </summary>
		/// <param name="isInteger16"> is EMF passed true otherwise false </param>
		internal RectangleF ReadPlusRectData(bool isInteger16)
		{
			// isInteger16 selects four Int16 values (8 bytes) or four Singles (16 bytes). Either
			// way the result is a float rectangle.
			RectangleF rect;
			if (isInteger16)
			{
				Rectangle rectI = ReadPlusRect();
				rect = new RectangleF((float)rectI.X,(float)rectI.Y,(float)rectI.Width,(float)rectI.Height);
			}
			else
			{
				rect = ReadPlusRectF();
			}
			return rect;
		}

		/// <param name="isCompressed">for compressed data, only PointR</param>
		/// <param name="isInteger16">Easy to Determine by the Name of function OR the Code</param>
		internal PointF[] ReadPlusPointsData(bool isCompressed,bool isInteger16,int count)
		{
			// A count of zero returns an empty array and reads nothing.
			PointF[] points = new PointF[count];
			for (int i=0; i<count; i++)
			{
				if (isCompressed)
				{
					Point point = (Point)ReadPlusPointR();
					// In compressed data only the first point is absolute. Each later point is an
					// offset added to the previous result, so (10,5) then (2,3) give (10,5) and
					// (12,8).
					if (i==0)
					{
						points[i] = new PointF((float)point.X,(float)point.Y);
					}
					else
					{
						points[i] = new PointF(points[i-1].X+point.X,points[i-1].Y+point.Y);
					}

				}
				else
				{
					if (isInteger16)
					{
						Point point = ReadPlusPoint();
						points[i] = new PointF((float)point.X,(float)point.Y);
					}
					else
					{
						points[i] = ReadPlusPointF();
					}
				}
			}
			return points;
		}

		/// <summary>
		/// Reads EMF+ <see cref="RectangleF"/>s from record data.
		/// </summary>
		internal RectangleF[] ReadPlusRectsData(bool isInteger16,int count)
		{
			RectangleF[] rects = new RectangleF[count];
			for (int i=0; i<count; i++)
			{
				if (isInteger16)
				{
					Rectangle rectI = ReadPlusRect();
					rects[i] = new RectangleF((float)rectI.X,(float)rectI.Y,(float)rectI.Width,(float)rectI.Height);
				}
				else
				{
					rects[i] = ReadPlusRectF();
				}
			}
			return rects;
		}

		/// <summary>
		/// Reads a <see cref="Matrix"/> from record data.
		/// </summary>
		internal Matrix ReadPlusTransformMatrix()
		{
			// The six floats go straight to the Matrix constructor in stream order: m11, m12, m21,
			// m22, dx, dy.
			float val = ReadSingle();
			float val2 = ReadSingle();
			float val3 = ReadSingle();
			float val4 = ReadSingle();
			float val5 = ReadSingle();
			float val6 = ReadSingle();
			return new Matrix(val,val2,val3,val4,val5,val6);
		}

        #endregion
    }
}
