using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// Brush Object
	/// 
	/// A <see cref="LogBrush"/> object defines a physical brush with a specific pattern, color, and bitmask. 
	/// A brush is a bitmap-based pattern in an EMF file specifying how regions are filled in response to windows drawing 
	/// commands, such as fill polygon or fill ellipse.
	/// <remarks>
	/// all detailed information see EMF Spec:(2.2.12)
	/// </remarks>
	/// </summary>
	internal class LogBrush : IGdiObject
	{
		#region Field

		private uint  mHandle;
		private GdiBrushStyle mStyle;
		private Color mForeColor;
		private Color mBackColor;
		private GdiHatchStyle mHatchStyle;

		private Brush mBrush;
		private Image mImage;
		private WrapMode mWrapMode;

        #endregion

        #region Constructor
		
        /// <summary>
        /// A brush that is never read renders as solid white with an empty background colour.
        /// </summary>
        internal LogBrush()
		{
			mStyle = GdiBrushStyle.Solid;
			mForeColor = Color.White;
			mBackColor = Color.Empty;
			mHatchStyle = Rendering.GdiHatchStyle.Horizontal;
		}

        #endregion

        #region Read data from WMF or EMF file

		/// <summary>
		/// Reads brush attribute values defined in the specified <see cref="MetafileWmfRecordReader"/> object.
		/// </summary>
		internal void ReadWmf(MetafileRecordReader reader)
		{
			// WMF layout: 16-bit style, colour, 16-bit hatch. ReadEmf instead reads a handle, then
			// 32-bit style and hatch fields.
			mStyle = (GdiBrushStyle)reader.ReadInt16();
			mForeColor = reader.ReadColor();
			mHatchStyle = (GdiHatchStyle)reader.ReadInt16();
		}

		/// <summary>
		/// Read Pattern Brush from Bitmap data(Bitmap, DDB, DIB).
		/// </summary>
		internal void ReadWmfPatternBrushFromBitmap(MetafileRecordReader reader)
		{
			mStyle = GdiBrushStyle.Textured;
			mWrapMode = WrapMode.Tile;

            // The "as Bitmap" cast leaves mImage null for non-bitmap images. ToBrush then returns
            // null for this textured brush.
            mImage = Image.FromStream(reader.BaseStream) as Bitmap;
        }

		/// <summary>
		/// Read Pattern Brush from Dib data(PackedDIB bitmap stream followed by DIB bitmap bits).
		/// </summary>
		internal void ReadWmfPatternBrushFromDib(MetafileRecordReader reader)
		{
			mStyle = GdiBrushStyle.Textured;
			mWrapMode = WrapMode.Tile;

			// The DIB is taken to run from the current position to the end of the stream.
			int size = (int)(reader.BaseStream.Length - reader.BaseStream.Position);
			
			mImage = ImageUtil.DibToBitmapImage((BinaryReader)reader, size);
		}

		/// <summary>
		/// Reads brush attribute values defined in the specified <see cref="MetafileEmfRecordReader"/> object
		/// </summary>
		internal void ReadEmf( MetafileEmfRecordReader reader )
		{
			mHandle = reader.ReadUInt32();
			mStyle = (GdiBrushStyle)(int)reader.ReadUInt32();
			mForeColor = reader.ReadColor();
			mHatchStyle = (GdiHatchStyle)reader.ReadInt32();
		}

		/// <summary>
		/// Reads LogBrush32 value/DIB
		/// </summary>
		internal void ReadEmfPatternBrush(MetafileEmfRecordReader reader)
		{
			mHandle = reader.ReadUInt32();
			mStyle = GdiBrushStyle.Textured;
			mWrapMode = WrapMode.Tile;

			int signature = reader.ReadInt32();
			int headerSize = reader.ReadInt32();
			int imageSize = reader.ReadInt32();
			int orient  = reader.ReadInt32();
			int colorSize = reader.ReadInt32();
			try
			{
				// Rewinds 32 bytes from the end of these reads, then moves forward headerSize
				// bytes. For example, headerSize 40 ends 8 bytes past where the reads stopped.
				reader.BaseStream.Position = (reader.BaseStream.Position - 16 - 16) + headerSize;

				mImage = ImageUtil.DibToBitmapImage( (BinaryReader)reader, imageSize, colorSize );
			}
			catch
			{
			}
        }

        #endregion

        #region CreateBrush class from (reading data）and attribute.

		/// <summary>
		/// Convert the values of this LogBrush object 
		/// to a new System.Drawing.Brush <see cref="System.Drawing.Brush"/>.
		/// </summary>
		/// <returns>A <see cref="System.Drawing.Brush"/> object</returns>
		/// <remarks>
		///  create a hatch brush with HatchStyle and colors.
		/// </remarks>
		internal Brush ToBrush(Matrix brushMatrix)
		{
			// Null style returns null. Solid, hatched and textured styles build a new brush on
			// each call and keep it in mBrush. Any other style returns the last brush built, or
			// null if none was built.
			switch( mStyle )
			{
				case GdiBrushStyle.Null:
					return null;
				case GdiBrushStyle.Solid:
					mBrush = new SolidBrush( mForeColor );
                    break;
				case GdiBrushStyle.Hatched:
					// The hatch value is passed to HatchStyle by its number. BackColor stays
					// Color.Empty unless it is set.
					mBrush = new GarmenixHatchBrush( (HatchStyle)mHatchStyle, mForeColor, mBackColor );
					break;
				case GdiBrushStyle.Textured:// BRushs style which are drawn by image.
				{
                    if (mImage == null)
                        return null;

                    // Each call applies the given matrix and the tile wrap mode to a new texture
                    // brush over the same image.
                    mBrush = new TextureBrush(mImage);
					((TextureBrush)mBrush).Transform = brushMatrix;
                    ((TextureBrush)mBrush).WrapMode = mWrapMode;
					break;
				}
				default:
						break;
			}

			return mBrush;
        }
        
        #endregion

        #region IGdiObject

		GdiObjectType IGdiObject.Type
		{
			get
			{
				return GdiObjectType.Brush;
			}
		}

        /// <summary>
        /// Gets and sets <see cref="RecordHandle"/>.
        /// </summary>
		public uint Handle
		{
			get{ return mHandle;}
			set{ mHandle = value; }
		}

        #endregion

        #region Attribute

		/// <summary>
		/// Brush style
		/// </summary>
		internal GdiBrushStyle Style
		{
			get{ return mStyle;	}
			set{ mStyle = value; }
		}

		/// <summary>
		/// Foreground color. All colors are in the color space of the reference device for the metafile.
		/// </summary>
		internal Color ForeColor
		{
			get{ return mForeColor;	}
			set{ mForeColor = value; }
		}

		/// <summary>
		/// Background color. All colors are in the color space of the reference device for the metafile.
		/// </summary>
		internal Color BackColor
		{
			get{ return mBackColor;	}
			set{ mBackColor = value; }
		}
	
		/// <summary>
		/// gdiHatchStyle data,if <see cref="GdiBrushStyle"/> is BS_HATCHED. 
		/// Brushes with other brush styles MUST ignore this field member.
		/// </summary>
		internal GdiHatchStyle BrushHatchStyle
		{
			get{ return mHatchStyle;	}
			set{ mHatchStyle = value; }
		}

        #endregion
	}
}
