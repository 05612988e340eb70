/*
 * Holds one picture that is not a BSE (IsBse is false): its bytes, a 16-byte hash, an image type
 * code, size, DPI and a reference count. SetImageDate fills these from raw bytes through
 * ImageHelper, and BlipData builds a new BSE from the stored bytes, DPI and count each time it is
 * read.
 */
using System;
using System.IO;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.MsoDrawing
{
    internal class RefImage : AbstractRefImage
    {
        /// <summary>
        /// 16-byte hash of _data, set in SetImageDate; Copy takes exactly 16 bytes from it.
        /// </summary>
        internal byte[] _MD5;
        internal byte[] _data;
        internal int _count;
        internal byte _type;
        /// <summary>
        /// Builds a new BSE from the current bytes, using DPI for both axes, and gives it the same
        /// reference count.
        /// </summary>
        internal BSE ToBse()
        {
            BSE bse = new BSE();
            bse.SetImageDate(ImageData, DPI, DPI, null);
            bse.Count = Count;
            return bse;
        }
        internal override byte[] BlipData
        {
            get
            {
                BSE bse = ToBse();
                return bse.BlipData;
            }
        }
        internal override byte BlipTag
        {
            get
            {
                return 0xFF;
            }
        }
        internal override int Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
            }
        }
        /// <summary>
        /// Adds count to the reference count and returns the new total; a new instance starts at 1.
        /// </summary>
        internal override int IncreaseRefCount( int count)
        {
            this._count += count;
            return this._count;
        }
        internal override Aspose.Cells.Drawing.ImageType ImageType
        {
            get
            {
                return (Aspose.Cells.Drawing.ImageType)_type;
            }
        }
        internal override byte[] ImageData
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
        internal override byte[] MD5
        {
            get
            {
                return _MD5;
            }
        }
        internal override bool IsBse
        {
            get
            {
                return false;
            }
        }

        internal RefImage()
        {
            
            this.DPI = 96;
            _count = 1;
        }
        /// <summary>
        /// Copies size, DPI, type, hash and image bytes, the arrays into new ones; the reference
        /// count is not copied, so this instance keeps its own.
        /// </summary>
        internal void Copy(RefImage source)
        {
            Height = source.Height;
            Width = source.Width;
            DPI = source.DPI;
            _type = source._type;
            if (source._MD5 != null)
            {
                this._MD5 = new byte[16];
                Array.Copy(source._MD5, _MD5, 16);
            }
            if (source._data != null)
            {
                this._data = new byte[source._data.Length];
                Array.Copy(source._data, _data, source._data.Length);
            }
        }
        /// <summary>
        /// A null data only allocates a new 16-byte hash array and leaves the other fields
        /// unchanged. Otherwise ImageHelper fills ints with type, width, height and DPI, in that
        /// order, and may return other bytes to store instead; the hash is taken over the bytes
        /// actually stored, so it matches _data.
        /// </summary>
        internal override void SetImageDate(byte[] data, int dpiX, int dpiY, string target)
        {
            if (data == null)
            {
                _MD5 = new byte[16];
            }
            else
            {
                using (System.IO.MemoryStream readerOpt = new System.IO.MemoryStream(data))
                {

                    int[] ints = new int[5];
                    byte[] buf = ImageHelper.GetImageProperties(target, readerOpt, dpiX, dpiY, ints);
                    if (buf != null)
                    {
                        data = buf;
                    }
                    _type = (byte)ints[0];
                    int width = ints[1];
                    int height = ints[2];
                    byte[] _MD5 = PalMD4.GetByteHashFromBytes(data);
                    this._MD5 = _MD5;
                    this._data = data;
                    this.DPI = ints[3];
                    Height = height;
                    Width = width;
                }
            }
        }

    }
}
