using System.IO;
using System.Diagnostics;

using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
    class XpsImageHelper
    {
        private XpsImageHelper()
        {}

        /// <summary>
        /// Conforming bytes are returned unchanged. Other images are re-encoded, and any failure
        /// while checking, decoding or saving returns the NoImage.png resource instead of throwing.
        /// </summary>
        internal static byte[] GetXpsImageBytes( byte[] imageBytes )
        {
            try
            {
                if( IsImageSupportedByXps( imageBytes ) )
                    return imageBytes;
                using (PalBitmap bmp = new PalBitmap( imageBytes ))
                {
                    return GetXpsImageBytes( bmp );
                }
            }
            catch {
                return PalResourceUtil.GetImageBytes("NoImage.png");
            }
        }

        /// <summary>
        /// GIF becomes PNG, TIFF and PNG keep their format, and every other type is saved as JPEG
        /// at quality 100.
        /// </summary>
        internal static byte[] GetXpsImageBytes( PalBitmap palImage )
        {
            MemoryStream ms = new MemoryStream();

            switch( palImage.ImageType )
            {
            case ImageType.Gif:
                // Gif is supported for XPS only as PNG
                palImage.Save( ms, ImageType.Png );
                break;
            case ImageType.Tiff:
                palImage.Save( ms, palImage.ImageType );
                break;
            case ImageType.Png:
                palImage.Save(ms, ImageType.Png);
                break;
            default:
                palImage.SaveJpeg( ms, 100 );
                break;
            }

            return PalStreamUtil.CopyStreamToByteArray( ms, false );
        }

        /// <summary>
        /// Only JPEG, PNG and TIFF can pass. Any other type returns false and gets converted.
        /// </summary>
        private static bool IsImageSupportedByXps( byte[] imageBytes )
        {
            ImageType type = ImageHelper.GetImageType(imageBytes);
            switch( type )
            {
            case ImageType.Jpeg:
                return IsJpegConformXpsSpec( imageBytes );
            case ImageType.Png:
                return IsPngConformXpsSpec( imageBytes );
            case ImageType.Tiff:
                return IsTiffConformXpsSpec( imageBytes );
            default:
                return false;
            }
        }

        internal static bool IsJpegConformXpsSpec( byte[] imageBytes )
        {
            // 'SOF' - start of frame markers
            const ushort markersMask = 0xffF0;
            const ushort endOfFrameMarker = 0xFFC4;

            const ushort sofMarker = 0xffC0;
            const ushort invertedSofMarker = 0xffCC;

            const ushort app0Marker = 0xffE0;
            const ushort app1Marker = 0xffE1;
            const ushort app2Marker = 0xffE2;
            const ushort app13Marker = 0xffED;
            const ushort adobeAppMarker = 0xffEE;

            Debug.Assert( ImageUtil.IsJpeg( imageBytes ) );
            using( MemoryStream ms = new MemoryStream( imageBytes ) )
            {
                BigEndianBinaryReader reader = new BigEndianBinaryReader( ms );

                reader.ReadUInt16(); // Skipping first marker. It already has been checked in ImageUtil.IsJpeg()
                ushort curMarker = reader.ReadUInt16();

                // Walks segments until the first frame header. 0xFFC4 and 0xFFCC share that high
                // nibble but are not frame headers in JPEG, so the walk goes past them.
                while( ( curMarker & markersMask ) != sofMarker
                    || curMarker == endOfFrameMarker
                    || curMarker == invertedSofMarker )
                {
                    // An APP0, APP1, APP2, APP13 or APP14 segment before the frame header is
                    // enough to pass. Reaching the frame header first fails.
                    switch( curMarker )
                    {
                    // app0-app2, app13 and app14 blocks
                    case app0Marker:
                    case app1Marker:
                    case app2Marker:
                    case app13Marker:
                    case adobeAppMarker:
                        return true;
                    default:
                        break;
                    }

                    // The length counts its own two bytes, so a length of 16 skips 14 more.
                    ushort blockLength = reader.ReadUInt16();
                    ms.Seek( blockLength - 2, SeekOrigin.Current ); // 2 - is a length of current marker

                    curMarker = reader.ReadUInt16();
                }
            }
            return false;
        }

        internal static bool IsPngConformXpsSpec( byte[] imageBytes )
        {
            Debug.Assert( ImageUtil.IsPng( imageBytes ) );
            using( MemoryStream ms = new MemoryStream( imageBytes ) )
            {
                BigEndianBinaryReader reader = new BigEndianBinaryReader( ms );

                // Skip PNG signature
                ms.Position = 8;

                // Check that the PNG contains only critical chunks (for further details see http://www.libpng.org/pub/png/spec/1.2/PNG-Chunks.html )
                // ms.Length - 8 - minimal minimalChunk position (is the end of file)
                string firstChunk = ""; // first chunk should be a IHDR
                string lastChunk = ""; // last chunk should be a IEND
                bool first = true;
                // A chunk header needs 8 bytes, so fewer remaining bytes end the walk. With
                // nothing after the signature, firstChunk stays empty and the check fails.
                while( ms.Position <= ms.Length - 8)
                {
                    // Struct of chunk: [chunk_length(uint32), chunk_name(4 bytes), chunk_data(number of bytes defined in chunk_length)
                    
                    uint chunkLength = reader.ReadUInt32();
                    string chunkName = new string( reader.ReadByteChars( 4 ) );

                    if ( first )
                    {
                        firstChunk = chunkName;
                        first = false;
                    }
                    // Only the first and last chunk names decide the result. A length that reaches
                    // past the end stops the walk with that chunk counted as last.
                    lastChunk = chunkName;

                    // IHDR, with its 13 data bytes, moves the position from 16 to 33, where the
                    // next chunk header starts.
                    ms.Seek( chunkLength + 4, SeekOrigin.Current ); // 4 - length of checksum after chunk_data 
                }

                return ( firstChunk == "IHDR" && lastChunk == "IEND" );
            }
        }

        internal static bool IsTiffConformXpsSpec( byte[] imageBytes )
        {
            Debug.Assert( ImageUtil.IsTiff( imageBytes ) );
            TiffDataReader tiff = new TiffDataReader( imageBytes );
            return tiff.IsConformXpsSpecification;
        }
    }
}
