/*
 * Reads and rewrites the metadata of a CR2 raw file, whose header follows the TIFF layout. The
 * Cr2Package property is filled by GetCr2Package, which checks the byte-order marker and the value
 * 42, then hands the first directory offset to Cr2PackageLoader. Load repeats those checks, then
 * passes the content stream, the target stream and Cr2Package to Cr2OffsetWriter. When the target
 * is the content stream itself, the write goes through a temporary file. Both paths wrap any
 * failure in GalnoRasMetadataException.
 */
using System;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    /// <summary>
    /// Represents the cr2 metadata root package.
    /// </summary>
    public class Cr2RootPackage : RootMetadataPackage
    {
        internal Cr2RootPackage(Stream stream) : base(stream)
        {
            RegisterProperty(nameof(Cr2Package), GetCr2Package, true);
        }

        /// <summary>
        /// Gets the cr2 package.
        /// </summary>
        public Cr2Package Cr2Package
        {
            get { return GetValue(nameof(Cr2Package)).ToClass<Cr2Package>(); }
        }

        internal FileFormat GetFileFormat()
        {
            return FileFormat.Cr2;
        }

        internal string GetFormatName()
        {
            return "image/cr2";
        }

        internal ByteOrder GetByteOrder()
        {
            return ByteOrder.Unknown;
        }

        private Cr2Package GetCr2Package()
        {
            TiffStreamBuilder streamBuilder;
            try
            {
                streamBuilder = new TiffStreamBuilder(GetContentStream());
                // The first reader has no explicit byte order, which is enough here. Both accepted
                // markers repeat one byte (0x49 0x49 or 0x4d 0x4d), so they read the same either
                // way.
                var tiffMagicNumber = streamBuilder.NumberConverter.ReadUshort(GetContentStream(), 2);

                ushort byteOrder = tiffMagicNumber;

                if (tiffMagicNumber == 0x4949)
                {
                    streamBuilder = new TiffStreamBuilder(GetContentStream(), ByteOrder.LittleEndian);
                }
                else if (tiffMagicNumber == 0x4d4d)
                {
                    streamBuilder = new TiffStreamBuilder(GetContentStream(), ByteOrder.BigEndian);
                }
                else
                {
                    throw new Exception("Unknown byte order: " + byteOrder);
                }
                
                // 42 is the TIFF identifier after the marker, read with the detected order.
                ushort mm = streamBuilder.NumberConverter.ReadUshort(GetContentStream(), 2);
                if (mm != 42)
                {
                    throw new Exception("Unexpected magic number: " + mm);
                }

                // In TIFF this uint is the offset of the first image file directory, where
                // Cr2PackageLoader starts reading.
                var offset = streamBuilder.NumberConverter.ReadUint(GetContentStream(), 4);

                var ifdBuilder = new Cr2PackageLoader(streamBuilder.StreamPool, GetContentStream(), offset, 0);
                
                return (Cr2Package)ifdBuilder.ReadPackage();
            }
            catch (Exception ex)
            {
                // Every failure, including the two header checks, surfaces as
                // GalnoRasMetadataException carrying only the inner message.
                throw new GalnoRasMetadataException("Invalid CR2 format: " + ex.Message);
            }
        }

        internal override FileTypePackage SupportsWriting()
        {
            return new RawTypePackage(GetFileFormat(), GetFormatName(), GetFileExtension(), GetByteOrder());
        }

        internal override void Load(Stream stream)
        {
            TiffStreamBuilder streamBuilder;
            bool usingtemp = false;
            string temp = string.Empty;
            try
            {
                // Rewinds first, unlike GetCr2Package, so the header checks start at byte 0.
                GetContentStream().Position = 0;
                streamBuilder = new TiffStreamBuilder(GetContentStream());
                var tiffMagicNumber = streamBuilder.NumberConverter.ReadUshort(GetContentStream(), 2);

                ushort byteOrder = tiffMagicNumber;

                if (tiffMagicNumber == 0x4949)
                {
                    streamBuilder = new TiffStreamBuilder(GetContentStream(), ByteOrder.LittleEndian);
                }
                else if (tiffMagicNumber == 0x4d4d)
                {
                    streamBuilder = new TiffStreamBuilder(GetContentStream(), ByteOrder.BigEndian);
                }
                else
                {
                    throw new Exception("Unknown byte order: " + byteOrder);
                }

                ushort mm = streamBuilder.NumberConverter.ReadUshort(GetContentStream(), 2);
                if (mm != 42)
                {
                    throw new Exception("Unexpected magic number: " + mm);
                }

                streamBuilder.NumberConverter.ReadUint(GetContentStream(), 4);

                // The directory offset above is read only to skip it. With reading begun at 0,
                // this position is just past the 8 header bytes.
                long currentPosition = GetContentStream().Position;

                // When target and source are the same stream, the content is copied to a temporary
                // file in the working directory, which serves as the output and is copied back
                // afterwards.
                if (GetContentStream().Equals(stream))
                {
                    GetContentStream().Position = 0;
                    temp = Guid.NewGuid().ToString() + ".tmp";
                    // CreateNew throws if the file already exists; that error reaches the catch
                    // below.
                    stream = new FileStream(temp, FileMode.CreateNew);
                    usingtemp = true;
                    GetContentStream().CopyTo(stream);
                    // Both streams are placed at the same offset past the header.
                    GetContentStream().Position = currentPosition;
                    stream.Position = currentPosition;
                    usingtemp = true;
                }

                var outputTiff = new Cr2OffsetWriter(streamBuilder.StreamPool, GetContentStream(), stream, 16, 0, Cr2Package);
                outputTiff.GetBaseStream();

                if (usingtemp)
                {
                    stream.Position = 0;
                    GetContentStream().Position = 0;
                    stream.CopyTo(GetContentStream());
                    stream.Close();
                    File.Delete(temp);
                }
            }
            catch (Exception ex)
            {
                // Closes and deletes the temporary file on failure before reporting the error.
                if (usingtemp)
                {
                    stream.Close();
                    File.Delete(temp);
                }
                throw new GalnoRasMetadataException("Save to temp error: " + ex.Message);
            }
        }
    }
}
