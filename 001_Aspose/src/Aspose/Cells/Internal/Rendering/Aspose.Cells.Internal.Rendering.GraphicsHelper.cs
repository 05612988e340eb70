/*
 * Converts GDI+ bitmaps to and from arrays of raw pixel rows by passing them through an in-memory
 * BMP file. It also models the 40-byte info header that sits before BMP pixel data, and builds
 * cached 8×8 PNG tiles for hatch brushes. GetBitmapData and CreateBitmapWithData parse the file
 * header the same way, so an array taken from one can be written back by the other for a bitmap of
 * the same size and pixel format. HatchBrushLibrary loads its mask table once in the static
 * constructor and then serves tiles from a lock-guarded cache keyed by style and both colors.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Cells.Internal.Win;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal;

namespace Aspose.Cells.Internal.Rendering
{
    internal class BitmapDataHelper
    {
        /// <summary>建立Bitmap里面的GetData</summary>
        /// <param name="bitmap">Bitmap类型</param>
        /// <param name="bitmapData">返回的Byte[]型位图数据</param>
        /// <param name="stride">返回的扫描线宽度</param>
        internal static void GetBitmapData(Bitmap bitmap, out Byte[] bitmapData, out Int32 stride)
        {
            //将Bitmap保存到内存流，保存为Bmp格式
            MemoryStream memoryStream = new MemoryStream();
            bitmap.Save(memoryStream, ImageFormat.Bmp);
            memoryStream.Position = 0;
            //通过流，将数据读取出来
            BinaryReader br = new BinaryReader(memoryStream);
            // The BMP file header is a 2-byte signature, the 4-byte file size, 4 reserved bytes
            // and the 4-byte offset of the pixel data; only the size and the offset are used.
            Byte[] bmpHead = br.ReadBytes(2);
            Int32 bmpFileSize = br.ReadInt32();
            Byte[] bmpReserved = br.ReadBytes(4);
            Int32 bmpOffset = br.ReadInt32();
            //定位到数据区
            memoryStream.Position = bmpOffset;
            //创建保存图像数据的数组
            bitmapData = new Byte[bmpFileSize - bmpOffset];
            // Everything after the offset is pixel rows, so dividing by the height gives the
            // padded row length; e.g. 3 pixels at 24 bits is 9 bytes padded to 12, and a height of
            // 2 gives 24 data bytes and a stride of 12.
            stride = bitmapData.Length / bitmap.Height;
            // BMP stores rows bottom-up, so the first row read goes into the last slot and
            // bitmapData ends up with the top row first.
            for (Int32 i = bitmap.Height - 1; i >= 0; i--)
            {
                memoryStream.Read(bitmapData, i * stride, stride);
            }
            br.Close();
            memoryStream.Close();
            memoryStream = null;
        }

        /// <summary>将传入的Bitmap缓冲数量（必须与传入的Bitmap参数大小一致）拷贝到该Bitmap中</summary>
        /// <param name="bitmap">目标Bitmap</param>
        /// <param name="data">DATA 数据</param>
        /// <returns>返回已经拷贝好数据的Bitmap</returns>
        internal static Bitmap CreateBitmapWithData(Bitmap bitmap, Byte[] data)
        {
            //将Bitmap保存到内存流，保存为Bmp格式
            MemoryStream memoryStream = new MemoryStream();
            bitmap.Save(memoryStream, ImageFormat.Bmp);
            memoryStream.Position = 0;
            //通过流，将数据读取出来
            BinaryReader br = new BinaryReader(memoryStream);
            Byte[] bmpHead = br.ReadBytes(2);
            Int32 bmpFileSize = br.ReadInt32();
            Byte[] bmpReserved = br.ReadBytes(4);
            Int32 bmpOffset = br.ReadInt32();
            // The stride is taken from the caller's array, so data must have the layout
            // GetBitmapData returns for a bitmap of this size and format.
            Int32 stride = data.Length / bitmap.Height;
            //定位到数据区
            memoryStream.Position = bmpOffset;
            //将图像数据写进去
            for (Int32 i = bitmap.Height - 1; i >= 0; i--)
            {
                // Writing the rows in reverse turns the top-down array back into BMP's bottom-up
                // order, overwriting the pixel area in place.
                memoryStream.Write(data, i * stride, stride);
            }
            memoryStream.Position = 0;
            // The stream is rewound so the patched file is decoded, and it is not closed because
            // GDI+ needs a stream to stay open while a Bitmap created from it is in use.
            Bitmap bitmap2 = new Bitmap(memoryStream);
            return bitmap2;
        }
    }

	/// <summary>Header used in BMP DDB and DIB formats. Is located just before pixel data.</summary>
	internal class BitmapInfoHeader
	{
		internal BitmapInfoHeader()
		{
		}

		/// <summary>
		/// Fields are read in the fixed 40-byte header order, the same order Write uses.
		/// </summary>
		internal void Read(BinaryReader reader)
		{
			mSize = reader.ReadUInt32();
			mWidth = reader.ReadInt32();
			mHeight = reader.ReadInt32();
			mPlanes = reader.ReadUInt16();
			mBitCount = reader.ReadUInt16();
			mCompression = reader.ReadUInt32();
			mSizeImage = reader.ReadUInt32();
			mXPelsPerMeter = reader.ReadInt32();
			mYPelsPerMeter = reader.ReadInt32();
			mClrUsed = reader.ReadUInt32();
			mClrImportant = reader.ReadUInt32();

			// A 32-bit header with compression 3 is followed by three 4-byte channel masks.
			// ColorTableSize is read while compression is still 3, which skips 12 bytes.
			// Compression is then reset to 0, so callers treat the pixels as plain 32-bit data and
			// a later Write emits no mask table.
			if (mBitCount == 32 && mCompression == 3)
			{
				reader.ReadBytes(this.ColorTableSize);
				mCompression = 0;
			}
		}

		internal void Write(BinaryWriter writer)
		{
			writer.Write(mSize);
			writer.Write(mWidth);
			writer.Write(mHeight);
			writer.Write(mPlanes);
			writer.Write(mBitCount);
			writer.Write(mCompression);
			writer.Write(mSizeImage);
			writer.Write(mXPelsPerMeter);
			writer.Write(mYPelsPerMeter);
			writer.Write(mClrUsed);
			writer.Write(mClrImportant);
		}

		/// <summary>
		/// Bytes of palette or mask data after the header: 12 for 32-bit with compression 3, 0 for
		/// other 32-bit and for 24-bit, otherwise ClrUsed entries, or 2^BitCount entries when
		/// ClrUsed is 0, at 4 bytes each; e.g. 8-bit with ClrUsed 0 gives 256 × 4 = 1024.
		/// </summary>
		internal int ColorTableSize
		{
			get
			{
				if (this.BitCount == 32)
				{
					if (this.Compression == 3)
						return 3 * 4; // 3 * 32-bit masks
					else
						return 0;
				}
				else if (this.BitCount == 24)
					return 0;
				else
				{
					int colorCount = this.ClrUsed != 0 ? (Int32)this.ClrUsed : 1 << this.BitCount;
					return colorCount * 4; // 32-bit color entries
				}
			}
		}

		#region Properties

		internal uint Size
		{
			get
			{
				return mSize;
			}
			set
			{
				mSize = value;
			}
		}

		internal int Width
		{
			get
			{
				return mWidth;
			}
			set
			{
				mWidth = value;
			}
		}

		internal int Height
		{
			get
			{
				return mHeight;
			}
			set
			{
				mHeight = value;
			}
		}

		internal UInt16 Planes
		{
			get
			{
				return mPlanes;
			}
			set
			{
				mPlanes = value;
			}
		}

		internal UInt16 BitCount
		{
			get
			{
				return mBitCount;
			}
			set
			{
				mBitCount = value;
			}
		}

		internal UInt32 Compression
		{
			get
			{
				return mCompression;
			}
			set
			{
				mCompression = value;
			}
		}

		internal UInt32 SizeImage
		{
			get
			{
				return mSizeImage;
			}
			set
			{
				mSizeImage = value;
			}
		}

		internal int XPelsPerMeter
		{
			get
			{
				return mXPelsPerMeter;
			}
			set
			{
				mXPelsPerMeter = value;
			}
		}

		internal int YPelsPerMeter
		{
			get
			{
				return mYPelsPerMeter;
			}
			set
			{
				mYPelsPerMeter = value;
			}
		}

		internal UInt32 ClrUsed
		{
			get
			{
				return mClrUsed;
			}
			set
			{
				mClrUsed = value;
			}
		}

		internal UInt32 ClrImportant
		{
			get
			{
				return mClrImportant;
			}
			set
			{
				mClrImportant = value;
			}
		}

		#endregion


		/// <summary>
		/// Starts at the 40-byte structure size, so a newly built header reports its own length
		/// when written.
		/// </summary>
		UInt32 mSize = (uint) StructureSize;
		int mWidth;
		int mHeight;
		UInt16 mPlanes;
		UInt16 mBitCount;
		UInt32 mCompression;
		UInt32 mSizeImage;
		int mXPelsPerMeter;
		int mYPelsPerMeter;
		UInt32 mClrUsed;
		UInt32 mClrImportant;

		internal const int StructureSize = 40;
	}


	/// <summary>Deals with hatch brush patterns which are not supported by PDF format.</summary>
	internal class HatchBrushLibrary
	{
		private HatchBrushLibrary()
		{
		}

		static HatchBrushLibrary()
		{
			// Runs once, before the first pattern is requested, so gHatchMasks is filled before
			// CreateHatchMaskImage indexes it.
			gHatchMasks = PalResourceUtil.GetPdfHatchData();
		}

		/// <summary>
		/// Equal style and colors return the same cached array to every caller, so callers must not
		/// modify it.
		/// </summary>
		internal static byte[] GetHatchPattern(GarmenixHatchBrush brush)
		{
			string id = GetHatchIdentifier(brush);

			byte[] pattern;
			lock (gHatchMasksCacheSyncRoot)
				pattern = (byte[])gHatchMasksCache[id];

			if (pattern == null)
			{
				// The key is checked again under the lock, so when two threads both miss, the
				// second one finds the first one's tile instead of building its own.
				lock (gHatchMasksCacheSyncRoot)
				{
					pattern = (byte[])gHatchMasksCache[id];

					if (pattern == null)
					{
						pattern = CreateHatchMaskImage(brush);
						gHatchMasksCache[id] = pattern;
					}
				}
			}
			return pattern;
		}

		private static byte[] CreateHatchMaskImage(GarmenixHatchBrush brush)
		{
			byte[] hatchBitmapData = new byte[HatchSize];
			// Each style owns 8 consecutive bytes, one per row, so style n starts at byte n × 8.
			Array.Copy(gHatchMasks, (int) brush.HatchStyle * HatchSize, hatchBitmapData, 0, HatchSize);

            using (PalBitmap image = new PalBitmap(HatchSize, HatchSize))
			{
				for (int row = 0; row < HatchSize; row++)
				{
					for (int col = 0; col < HatchSize; col++)
					{
						// The mask 0x80 >> col maps column 0 to the high bit and column 7 to the
						// low bit; a set bit paints the foreground color and a clear bit the
						// background color.
						Color pixelColor =
							(hatchBitmapData[row] & (0x80 >> col)) > 0
								? brush.ForegroundColor
								: brush.BackgroundColor;
                        // Mask rows are placed bottom to top: row 0 lands at y = 7 and row 7 at y
                        // = 0.
                        image.SetPixel(col, (HatchSize-1) - row, pixelColor);
					}
				}

                MemoryStream stream = new MemoryStream();
                image.Save(stream, Aspose.Cells.Drawing.ImageType.Png);
                return PalStreamUtil.CopyStreamToByteArray(stream, false);
			}
		}

		/// <summary>
		/// The key joins the style's string form with the formatted ARGB values of the background
		/// and then the foreground, so one style in different colors is cached separately.
		/// </summary>
		private static string GetHatchIdentifier(GarmenixHatchBrush brush)
		{
            Object tempVar = brush.HatchStyle;
            return tempVar.ToString() + PalFormatter.IntToStrX4(brush.BackgroundColor.ToArgb())
				   + PalFormatter.IntToStrX4(brush.ForegroundColor.ToArgb());
		}


		internal const int HatchSize = 8;

		/// <summary>Each hatch mask pattern is kept as 8 bytes containing bitmask.</summary>
		private static readonly byte[] gHatchMasks;

		private static readonly Hashtable gHatchMasksCache = new Hashtable();

		private static readonly object gHatchMasksCacheSyncRoot = new object();
	}
}
