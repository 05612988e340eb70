/*
 * Keeps one image as an FBSE header (two type bytes, a 16-byte hash and a reference count) paired
 * with a Blip that holds the image bytes, and converts the pair to and from its binary records.
 * Raw image files come in through SetImageDate or the ImageData setter. These recompress
 * metafiles, turn GIF and most other formats into PNG, and fill in size, DPI and hash. A
 * serialized blip record comes in through SetBlipData. SetHeader, BlipData, Length and
 * HeaderLength write the records back, while ImageData and ImageType read the content out. Null,
 * SVG or undecodable input turns the entry into an Error placeholder with no Blip.
 */
using System;
using System.Text;
using Aspose.Cells.Drawing;
using System.Drawing;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Zip;
using Aspose.Cells.Internal.Rendering;
using System.IO;
namespace Aspose.Cells.MsoDrawing
{
    internal class BSE : AbstractRefImage
    {
        internal override byte BlipTag
        {
            get
            {
                return m_blip.Tag;
            }
        }
        internal override bool IsBse
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// The reference count lives in the FBSE. SetHeader writes it only when the Blip has a
        /// nonzero length.
        /// </summary>
        internal override int Count
        {
            get
            {
                return m_fbse._cRef;
            }
            set
            {
                m_fbse._cRef = value;
            }
        }
        /// <summary>
        /// Adds count, which the code lets be negative, and returns the new total: a _cRef of 2
        /// plus 3 returns 5.
        /// </summary>
        internal override int IncreaseRefCount(int count)
        {
            m_fbse._cRef += count;
            return m_fbse._cRef;
        }

        /// <summary>
        /// A missing Blip or missing content falls back to Bmp. Error, Unknown, Pdf and Svg entries
        /// sniff the stored bytes with ImageHelper.GetImageType. The rest map by BlipType, and Pict
        /// maps to Bmp to match ImageData, which converts Pict content with ConvertDibToBmp.
        /// </summary>
        internal override ImageType ImageType
        {
            get
            {
                if (Blip == null || Blip.Content == null)
                {
                    return ImageType.Bmp;
                }
                switch (BlipType)
                {
                    case (byte)MsoBlipType_.Dib:
                    case (byte)MsoBlipType_.Tif:
                        return ImageType.Bmp;
                    case (byte)MsoBlipType_.Pict:
                        return ImageType.Bmp;
                    case (byte)MsoBlipType_.Emf:
                        return ImageType.Emf;
                    case (byte)MsoBlipType_.Error:
                    case (byte)MsoBlipType_.Unknown:
                    case (byte)MsoBlipType_.Pdf:
                    case (byte)MsoBlipType_.Svg:
                        return ImageHelper.GetImageType(Blip.Content);
                    case (byte)MsoBlipType_.Gif:
                        return ImageType.Gif;
                    case (byte)MsoBlipType_.Jpeg:
                        return ImageType.Jpeg;
                    case (byte)MsoBlipType_.Png:
                        return ImageType.Emf;
                    case (byte)MsoBlipType_.Png_2:
                        return ImageType.Png;
                    case (byte)MsoBlipType_.Wmf:
                        return ImageType.Wmf;
                    default:
                        return ImageType.Bmp;

                }

            }
        }
        /// <summary>
        /// Holds an MsoBlipType_ value and starts as Jpeg. SetImageDate, CreateUnknown and Copy set
        /// it, and SetBlipData sets it only for instance values it recognises. SetImageDate,
        /// CreateUnknown and SetBlipData also copy it into both FBSE type bytes.
        /// </summary>
        internal byte BlipType = (byte)MsoBlipType_.Jpeg;
        /// <summary>
        /// Starts at 96 DPI with an empty FBSE and a Blip tied to this entry, so members that read
        /// through Blip have an object before any image is set.
        /// </summary>
        internal BSE()
        {
            DPI = 96;
            m_fbse = new FBSE();
            m_blip = new Blip(this);
        }
        /// <summary>
        /// SetImageDate, SetBlipData, Copy and CreateUnknown each replace this with a new FBSE, so
        /// the reference count of a previous image is not carried over.
        /// </summary>
        private FBSE m_fbse = null;
        /// <summary>
        /// Null only after CreateUnknown; members that read content check Blip == null first.
        /// </summary>
        private Blip m_blip = null;
        internal override byte[] ImageData
        {

            [JavaThrows(false)]

            get
            {
                if (Blip == null || Blip.Content == null)
                {
                    return null;
                }
                // Dib, Tif, Gif, Jpeg, Png_2 and the sniffed types return the stored bytes
                // directly, and Pict goes through ConvertDibToBmp. Emf, Wmf and Png are inflated
                // by ZlibUtil.UnzipData using Width, Height, DPI and the Blip's _m_cb, with flags
                // that differ per type.
                switch (BlipType)
                {
                    case (byte)MsoBlipType_.Dib:
                    case (byte)MsoBlipType_.Tif:
                        return Blip.Content;
                    case (byte)MsoBlipType_.Pict:
                        return ImageHelper.ConvertDibToBmp(Blip.Content);
                    case (byte)MsoBlipType_.Emf:
                        return ZlibUtil.UnzipData(false, false, Width, Height, DPI, Blip.Content, Blip._m_cb);
                    case (byte)MsoBlipType_.Error:
                    case (byte)MsoBlipType_.Unknown:
                    case (byte)MsoBlipType_.Pdf:
                    case (byte)MsoBlipType_.Svg:
                        return Blip.Content;
                    case (byte)MsoBlipType_.Gif:
                        return Blip.Content;
                    case (byte)MsoBlipType_.Jpeg:
                        return Blip.Content;
                    case (byte)MsoBlipType_.Png:
                        return ZlibUtil.UnzipData(false, true, Width, Height, DPI, Blip.Content, Blip._m_cb);
                    case (byte)MsoBlipType_.Png_2:
                        return Blip.Content;
                    case (byte)MsoBlipType_.Wmf:
                        return ZlibUtil.UnzipData(true, false, Width, Height, DPI, Blip.Content, Blip._m_cb);
                    default:
                        return null;
                }
            }
            // Assumes 96 DPI on both axes and passes no relationship name.
            set
            {
                SetImageDate(value, 96, 96, null);
            }
        }

        /// <summary>
        /// Sets a zeroed 16-byte hash, Error in both type bytes, 96 DPI, a 96 by 96 size and no
        /// Blip. As a result ImageData returns null, and Length and HeaderLength both report 36.
        /// </summary>
        private void CreateUnknown()
        {
            m_fbse = new FBSE();
            m_fbse._md5 = new byte[16];
            BlipType = (byte)MsoBlipType_.Error;
            m_fbse._btWin32 = (byte)MsoBlipType_.Error;
            m_fbse._btMacOS = (byte)MsoBlipType_.Error;
            DPI = 96;
            Height = 96;
            Width = 96;
            m_blip = null;
        }

        /// <summary>
        /// dpiX and dpiY convert sizes measured in points to pixels, and relName goes to
        /// ImageHelper.GetImageProperties along with the stream.
        /// </summary>
        internal override void SetImageDate(byte[] data, int dpiX, int dpiY, string relName)
        {
            // Null data does not throw; it yields the Error placeholder.
            if (data == null)
            {
                CreateUnknown();
                return;
            }
            // oldLen is passed to the Blip constructor. It stays the input length except for
            // metafiles, where it becomes the byte count before compression.
            int oldLen = data.Length;
            using (MemoryStream ms = new MemoryStream(data))
            {
                // GetImageProperties fills prop: [0] the image type, [1] width, [2] height, [3]
                // the value later assigned to DPI. When [4] is 0, the converted PNG is tagged 96
                // DPI and its size is recomputed.
                int[] prop = new int[5];

                byte[] imgData = ImageHelper.GetImageProperties(relName, ms, dpiX, dpiY, prop);

                // A returned array replaces data, but only the GIF branch reads data afterwards.
                // The other branches rebuild data from ms, which still wraps the original bytes.
                if (imgData != null)
                {
                    data = imgData;
                }
                // type starts as the ImageType value cast to byte and becomes the blip type unless
                // a branch overrides it.
                byte type = (byte)prop[0];
                int width = prop[1];
                int height = prop[2];

                switch ((ImageType)prop[0])
                {
                    case ImageType.Emf:
                    case ImageType.Wmf:
                    case ImageType.Pict:
                        // Takes only the bytes from the stream's current position to its end, so
                        // whatever GetImageProperties has already read past is left out. That
                        // uncompressed count becomes oldLen before ZipData compresses the bytes.
                        oldLen = (int)(ms.Length - ms.Position);
                        data = new byte[oldLen];
                        int read = ms.Read(data, 0, data.Length);
                        data = ZlibUtil.ZipData(data);
                        break;
                    case ImageType.Jpeg:
                    case ImageType.Png:
                        // JPEG and PNG bytes are stored uncompressed, read into a buffer sized to
                        // the whole stream.
                        data = new byte[ms.Length];
                        ms.Read(data, 0, data.Length);
                        break;
                    case ImageType.Gif:
                        //存储类型要求
                        type = 0x06;
                        //gif 转换为png 图像
                        using (MemoryStream tempms = new MemoryStream())
                        {
                            using (Bitmap bitmap = (Bitmap)System.Drawing.Image.FromStream(ms))
                            {
                                // With prop[4] at 0 the PNG is tagged 96 DPI, and the size is then
                                // taken from the PNG in points: 75 pt at dpiX 96 gives (int)(100 +
                                // 0.5) = 100 pixels.
                                if (prop[4] == 0)
                                {
                                    bitmap.SetResolution(96, 96);
                                }
                                bitmap.Save(tempms, System.Drawing.Imaging.ImageFormat.Png);
                            }
                            if (prop[4] == 0)
                            {
                                tempms.Position = 0;
                                ImageSizeCore size = ImageUtil.GetPngSize(tempms);
                                width = (int)(((double)(size.WidthPoints) * dpiX / 72) + .5);
                                height = (int)(((double)(size.HeightPoints) * dpiY / 72) + .5);

                            }
                            // The PNG is rewound and passed through PngChunkVisitorPutGif together
                            // with data; the visitor's output in bm2 becomes the stored bytes.
                            tempms.Position = 0;
                            MemoryStream bm2 = new MemoryStream();
                            PngChunkVisitorPutGif visitor = new PngChunkVisitorPutGif(data, bm2);
                            visitor.Visit(tempms);
                            data = bm2.ToArray();
                            bm2.Close();
                        }
                        break;
                    // SVG is not stored; the entry becomes the Error placeholder.
                    case ImageType.Svg:
                        CreateUnknown();
                        return;
                    default:
                        // Any other format that System.Drawing can open is re-encoded as PNG and
                        // stored with type 0x06. If opening or saving throws, the entry becomes
                        // the Error placeholder and the exception is not passed on.
                        try
                        {
                            //存储类型要求
                            type = 0x06;
                            using (MemoryStream mpng = new MemoryStream())
                            {
                                using (Bitmap bitmap = (Bitmap)System.Drawing.Image.FromStream(ms))
                                {
                                    if (prop[4] == 0)
                                    {
                                        bitmap.SetResolution(96, 96);
                                    }
                                    bitmap.Save(mpng, System.Drawing.Imaging.ImageFormat.Png);
                                }
                                data = mpng.ToArray();
                                if (prop[4] == 0)
                                {
                                    mpng.Position = 0;
                                    ImageSizeCore size = ImageUtil.GetPngSize(mpng);
                                    width = (int)(((double)(size.WidthPoints) * dpiX / 72) + .5);
                                    height = (int)(((double)(size.HeightPoints) * dpiY / 72) + .5);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            CreateUnknown();
                            return;
                        }
                        break;
                }
                // The hash covers the bytes actually stored, after compression or conversion.
                byte[] md5Data = PalMD4.GetByteHashFromBytes(data);

                // No field of the entry changes before this point, so an exception thrown inside a
                // branch leaves the previous image in place.
                m_fbse = new FBSE();
                m_fbse._md5 = md5Data;
                BlipType = type;
                m_fbse._btWin32 = type;
                m_fbse._btMacOS = type;
                m_blip = new Blip(this, data, oldLen);
                DPI = prop[3];
                Height = height;
                Width = width;


            }

        }
        /// <summary>
        /// Gives this entry its own FBSE and Blip, filled by their Copy methods, then takes
        /// BlipType and the size from source.
        /// </summary>
        internal void Copy(BSE source)
        {
            m_fbse = new FBSE();
            m_fbse.Copy(source.FBSE);
            BlipType = source.BlipType;
            m_blip = new Blip(this);
            m_blip.Copy(source.m_blip);
            Height = source.Height;
            Width = source.Width;

        }
        /// <summary>
        /// This is the value written into the record's length field, which excludes the record's
        /// own 8-byte header. It is 36 bytes of FBSE fields, plus the Blip's 8-byte header and its
        /// Length when that is nonzero: a 1000-byte Blip gives 1044.
        /// </summary>
        internal uint Length
        {
            get
            {
                uint len = (m_blip == null ? 0 : m_blip.Length);
                if (len != 0)
                {
                    return len + 8 + 36;
                }
                return 36;
            }
        }
        /// <summary>
        /// 36 when there is no content; otherwise the Blip's BlipHederLength, plus its 8-byte
        /// header, plus 36.
        /// </summary>
        internal int HeaderLength
        {
            get
            {
                if (Blip == null || Blip.Content == null)
                {
                    return 36;
                }
                return m_blip.BlipHederLength + 8 + 36;
            }
        }

        /// <summary>
        /// Writes the record header and the FBSE fields and, when content exists, the Blip header
        /// and prefix fields, but never the content bytes; BlipData is the form that appends the
        /// content.
        /// </summary>
        internal void SetHeader(byte[] buffer)
        {
            // The first word holds version 2 in the low 4 bits and BlipType in the upper 12 bits,
            // so BlipType 5 gives 0x52. Bytes 2 and 3 hold 0xF007 in little-endian order.
            ushort temp = 2;
            temp |= (ushort)(BlipType << 4);
            Array.Copy(BitConverter.GetBytes(temp), 0, buffer, 0, 2);
            buffer[2] = 7;
            buffer[3] = 0xF0;
            uint len = (Blip == null ? 0 : Blip.Length);
            if (len == 0)
            {
                Array.Copy(BitConverter.GetBytes(len + 36), 0, buffer, 4, 4);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(len + 8 + 36), 0, buffer, 4, 4);
            }
            // FBSE fields start at offset 8: the two type bytes, the 16-byte hash at 10 (not
            // written when _md5 is null), the 2-byte tag at 26, the Blip size plus 8 at 28, the
            // reference count at 32, _usage at 40 and a zero at 41.
            int pos = 8;
            buffer[pos] = m_fbse._btWin32;
            buffer[pos + 1] = m_fbse._btMacOS;
            pos += 2;
            if (m_fbse._md5 != null)
            {
                Array.Copy(m_fbse._md5, 0, buffer, pos, 16);
            }
            pos += 16;
            Array.Copy(BitConverter.GetBytes(m_fbse._tag), 0, buffer, pos, 2);
            // With no content the size field is 0 and bytes 32 to 35 are not written.
            Array.Copy(BitConverter.GetBytes(len == 0 ? 0 : len + 8), 0, buffer, pos + 2, 4);
            if (len != 0)
            {
                Array.Copy(BitConverter.GetBytes(m_fbse._cRef), 0, buffer, pos + 6, 4);
            }
            buffer[pos + 14] = m_fbse._usage;
            buffer[pos + 15] = 0;
            pos += 18;
            // Without content, output ends after the first 44 bytes.
            if (Blip == null || Blip.Content == null)
                return;
            // The Blip header at offset 44 has the same layout BlipData writes: the instance in
            // the upper 12 bits, FbtId, then the Blip length.
            temp = (ushort)(this.Blip.FbtInstance << 4);
            Array.Copy(BitConverter.GetBytes(temp), 0, buffer, pos, 2);
            temp = this.Blip.FbtId;
            Array.Copy(BitConverter.GetBytes(temp), 0, buffer, pos + 2, 2);
            Array.Copy(BitConverter.GetBytes(len), 0, buffer, pos + 4, 4);
            pos += 8;
            // An optional primary UID comes first, then the hash again.
            if (m_blip.UidPrimary != null)
            {
                Array.Copy(m_blip.UidPrimary, 0, buffer, pos, m_blip.UidPrimary.Length);
                pos += m_blip.UidPrimary.Length;
            }
            if (m_fbse._md5 != null)
            {
                Array.Copy(m_fbse._md5, 0, buffer, pos, 16);
            }
            pos += 16;

            // The metafile prefix holds _m_cb, a rectangle of 0, 0, Width, Height, the size pair,
            // the stored content length, and the compression and filter bytes. For WMF away from
            // 96 DPI the rectangle is scaled: Width 200 at DPI 72 writes 150.
            if (Blip.IsMetaBlip)
            {
                Array.Copy(BitConverter.GetBytes(Blip._m_cb), 0, buffer, pos, 4);
                pos += 4;
                Array.Copy(BitConverter.GetBytes(0), 0, buffer, pos, 4);
                Array.Copy(BitConverter.GetBytes(0), 0, buffer, pos + 4, 4);
                int v = Width;
                if (BlipType == (byte)MsoBlipType_.Wmf && DPI != 96)
                {
                    v = (int)(v * DPI / 96f + 0.5);
                }
                Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos + 8, 4);
                v = Height;
                if (BlipType == (byte)MsoBlipType_.Wmf && DPI != 96)
                {
                    v = (int)(v * DPI / 96f + 0.5);
                }
                Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos + 12, 4);
                pos += 16;

                // The size pair scales the 96-DPI size by 914400, so Width 96 becomes 914400 and
                // Width 48 becomes 457200.
                v = (int)(Width / 96f * 914400f + 0.5);
                Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos, 4);
                v = (int)(Height / 96f * 914400f + 0.5);
                Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos + 4, 4);
                pos += 8;
                v = this.Blip.Content.Length;
                Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos, 4);
                pos += 4;
                buffer[pos] = this.Blip.m_fCompression;
                buffer[pos + 1] = this.Blip.m_fFilter;
                pos += 2;
            }
            else
            {
                // Other types get a single tag byte after the hash.
                buffer[pos] = this.Blip.Tag;
                pos++;
            }
        }
        /// <summary>
        /// Serializes the Blip record alone with the same layout as the end of SetHeader, then
        /// appends the content. The buffer is the Blip length plus the 8-byte header.
        /// </summary>
        internal override byte[] BlipData
        {

            get
            {
                uint len = this.Blip.Length;
                byte[] buffer = new byte[len + 8];
                int pos = 0;
                ushort temp = (ushort)(this.Blip.FbtInstance << 4);
                Array.Copy(BitConverter.GetBytes(temp), 0, buffer, pos, 2);
                temp = this.Blip.FbtId;
                Array.Copy(BitConverter.GetBytes(temp), 0, buffer, pos + 2, 2);
                Array.Copy(BitConverter.GetBytes(len), 0, buffer, pos + 4, 4);
                pos += 8;
                if (m_blip.UidPrimary != null)
                {
                    Array.Copy(m_blip.UidPrimary, 0, buffer, pos, m_blip.UidPrimary.Length);
                    pos += m_blip.UidPrimary.Length;
                }
                Array.Copy(m_fbse._md5, 0, buffer, pos, 16);
                pos += 16;

                if (Blip.IsMetaBlip)
                {
                    Array.Copy(BitConverter.GetBytes(Blip._m_cb), 0, buffer, pos, 4);
                    pos += 4;
                    Array.Copy(BitConverter.GetBytes(0), 0, buffer, pos, 4);
                    Array.Copy(BitConverter.GetBytes(0), 0, buffer, pos + 4, 4);
                    int v = Width;
                    if (BlipType == (byte)MsoBlipType_.Wmf && DPI != 96)
                    {
                        v = (int)(v * DPI / 96f + 0.5);
                    }
                    Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos + 8, 4);
                    v = Height;
                    if (BlipType == (byte)MsoBlipType_.Wmf && DPI != 96)
                    {
                        v = (int)(v * DPI / 96f + 0.5);
                    }
                    Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos + 12, 4);
                    pos += 16;

                    v = (int)(Width / 96f * 914400f + 0.5);
                    Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos, 4);
                    v = (int)(Height / 96f * 914400f + 0.5);
                    Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos + 4, 4);
                    pos += 8;
                    v = this.Blip.Content.Length;
                    Array.Copy(BitConverter.GetBytes(v), 0, buffer, pos, 4);
                    pos += 4;
                    buffer[pos] = this.Blip.m_fCompression;
                    buffer[pos + 1] = this.Blip.m_fFilter;
                    pos += 2;
                }
                else
                {
                    buffer[pos] = this.Blip.Tag;
                    pos++;
                }

                // The content fills the bytes after the prefix; when Content is null those bytes
                // stay zero.
                if (this.Blip.Content != null)
                {
                    Array.Copy(this.Blip.Content, 0, buffer, pos, this.Blip.Content.Length);
                }
                return buffer;
            }

        }
        /// <summary>
        /// Rebuilds the entry from a serialized Blip record that begins with its 8-byte header, the
        /// reverse of BlipData. dpi converts the stored size pair back into Width and Height.
        /// </summary>
        [JavaThrows(false)]
        internal void SetBlipData(byte[] data, int dpi)
        {
            DPI = dpi;
            m_fbse = new FBSE();
            m_blip = new Blip(this);
            int pos = 0;
            Blip blip = m_blip;
            m_blip.FbtInstance = (short)(BitConverter.ToUInt16(data, pos) >> 4);
            m_blip.FbtId = BitConverter.ToUInt16(data, pos + 2);
            // Each pair of instance values maps to one BlipType; an instance outside this list
            // leaves BlipType as it was.
            switch (blip.FbtInstance)
            {
                case 0x6E0:
                case 0x6E1:
                    BlipType = (byte)MsoBlipType_.Png_2;
                    break;
                case 0x7A8:
                case 0x7A9:
                    BlipType = (byte)MsoBlipType_.Pict;
                    break;
                case 0x542:
                case 0x543:
                    BlipType = (byte)MsoBlipType_.Png;
                    break;
                case 0x3D4:
                case 0x3D5:
                    BlipType = (byte)MsoBlipType_.Emf;
                    break;
                case 0x216:
                case 0x217:
                    BlipType = (byte)MsoBlipType_.Wmf;
                    break;
                case 0x46A:
                case 0x46B:
                    BlipType = (byte)MsoBlipType_.Jpeg;
                    break;

            }
            m_fbse._btMacOS = BlipType;
            m_fbse._btWin32 = BlipType;
            int len = BitConverter.ToInt32(data, pos + 4);
            pos += 8;
            bool hasPrimaryId = false;
            // The odd member of each pair marks a 16-byte primary UID: 0x46B ^ 0x46A is 1, so
            // hasPrimaryId is true, while 0x46A gives false.
            switch (BlipType)
            {
                case ((byte)MsoBlipType_.Png_2):
                    hasPrimaryId = (blip.FbtInstance ^ 0x6E0) == 1;
                    break;
                case ((byte)MsoBlipType_.Pict):
                    hasPrimaryId = (blip.FbtInstance ^ 0x7A8) == 1;
                    break;
                case ((byte)MsoBlipType_.Png):
                    hasPrimaryId = (blip.FbtInstance ^ 0x542) == 1;
                    break;
                case ((byte)MsoBlipType_.Emf):
                    hasPrimaryId = (blip.FbtInstance ^ 0x3D4) == 1;
                    break;
                case ((byte)MsoBlipType_.Wmf):
                    hasPrimaryId = (blip.FbtInstance ^ 0x216) == 1;
                    break;
                case ((byte)MsoBlipType_.Jpeg):
                    hasPrimaryId = (blip.FbtInstance ^ 0x46A) == 1;
                    break;
            }
            if (blip.IsMetaBlip)
            {
                // The primary UID comes first, as written; the 16-byte UID after it is skipped. The
                // hash is recomputed from the content later.
                if (hasPrimaryId)
                {
                    blip.UidPrimary = new byte[16];
                    Array.Copy(data, pos, blip.UidPrimary, 0, 16);
                    pos += 16;
                }
                pos += 16;
                blip._m_cb = BitConverter.ToInt32(data, pos);
                pos += 4;
                // The rectangle is read as left, top, right, bottom, and right minus left is kept
                // for the WMF DPI calculation.
                int dpiX = BitConverter.ToInt32(data, pos + 8) - BitConverter.ToInt32(data, pos);
                pos += 16;
                // Width and Height come from the size pair at the caller's dpi: 1905000 at dpi 96
                // gives 200.
                this.Width = (int)(BitConverter.ToInt32(data, pos) * dpi / 914400 + 0.5);
                this.Height = (int)(BitConverter.ToInt32(data, pos + 4) * dpi / 914400 + 0.5);
                // Only WMF takes its DPI from the rectangle, and only when Width is nonzero, which
                // avoids dividing by zero. A rectangle width of 150 with Width 200 gives 150 * 96
                // / 200 = 72.
                if (BlipType == (byte)MsoBlipType_.Wmf && this.Width != 0)
                {
                    DPI = dpiX * 96 / this.Width;
                }

                // Skips the size pair and the stored content length to reach the compression and
                // filter bytes.
                pos += 8;
                pos += 4;
                blip.m_fCompression = data[pos];
                blip.m_fFilter = data[pos + 1];
                pos += 2;
            }
            else
            {

                if (hasPrimaryId)
                {
                    blip.UidPrimary = new byte[16];
                    Array.Copy(data, pos, blip.UidPrimary, 0, 16);
                    pos += 16;
                }
                // Non-metafile records have a 16-byte UID after the optional primary one, then one
                // tag byte; the content starts right after it.
                blip.Tag = data[pos + 16];
                pos += 17;
            }
            // Everything after the prefix becomes the content.
            int nLen = data.Length - pos;
            blip.Content = new byte[nLen];
            Array.Copy(data, pos, blip.Content, 0, nLen);
            byte[] md5 = PalMD4.GetByteHashFromBytes(blip.Content);
            this.FBSE._md5 = md5;
            if (!Blip.IsMetaBlip)
            //计算宽度和高度
            {
                // Metafiles already have their size from the record; other types measure it here.
                // For Pict, width and height are the 32-bit integers at content offsets 4 and 8.
                switch (BlipType)
                {
                    case (byte)MsoBlipType_.Pict:
                        Width = BitConverter.ToInt32(blip.Content, 4);
                        Height = BitConverter.ToInt32(blip.Content, 8);
                        break;
                    default:
                        try
                        {
                            // Unknown formats are sized by PalDrawingUtil.ToWidthHeight, with the
                            // DIB flag set for Dib entries; known formats convert points to pixels
                            // at UnitHelper.DPI. For EMF, height rounds with 0.9 rather than 0.5,
                            // so 75.2 pt at 96 DPI (100.27) gives 101 instead of 100. Any
                            // exception is swallowed and leaves Width and Height unchanged.
                            ImageType type = ImageHelper.GetImageType(blip.Content);
                            ImageSizeCore size = Drawing.ImageHelper.GetImageSize(blip.Content, type);
                            if (type == ImageType.Unknown)
                            {
                                int[] newSize = PalDrawingUtil.ToWidthHeight(this.BlipType == (byte)MsoBlipType_.Dib, blip.Content, UnitHelper.DPI);
                                this.Width = newSize[0];
                                this.Height = newSize[1];
                            }
                            else
                            {
                                double plus = 0.5;
                                if (type == ImageType.Emf)
                                {
                                    plus = .9;
                                }
                                double v = Math.Abs(size.WidthPoints);
                                this.Width = (int)(v * UnitHelper.DPI / 72.0 + 0.5);
                                v = Math.Abs(size.HeightPoints);
                                this.Height = (int)(v * UnitHelper.DPI / 72.0 + plus);
                            }

                        }
                        catch
                        {
                        }
                        break;
                }

            }

        }
        /// <summary>
        /// Null after CreateUnknown.
        /// </summary>
        internal Blip Blip
        {
            get
            {
                return m_blip;
            }
        }
        internal FBSE FBSE
        {
            get
            {
                return m_fbse;
            }
        }
        /// <summary>
        /// Returns the FBSE hash: a fresh 16-byte array for the placeholder, otherwise the one set
        /// by SetImageDate or SetBlipData.
        /// </summary>
        internal override byte[] MD5
        {
            get
            {
                return m_fbse._md5;
            }
        }
        /// <summary>
        /// Moves the same count as IncreaseRefCount, by one step.
        /// </summary>
        internal void AddRef()
        {
            this.FBSE._cRef++;
        }
        internal void SubRef()
        {
            this.FBSE._cRef--;
        }

    }
}
