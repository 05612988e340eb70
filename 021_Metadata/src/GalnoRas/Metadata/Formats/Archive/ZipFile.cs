using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Archive
{
    /// <summary>
    /// Represents zip file format.
    /// </summary>
    public sealed class ZipFile : CustomPackage
    {
        /// <summary>
        /// The sizes arrive as ulong but are stored as long in an unchecked cast, and the getters
        /// cast back. The bit pattern therefore survives: 2^63 is stored as long.MinValue and read
        /// back as 2^63.
        /// </summary>
        internal ZipFile(string name, byte[] rawName, ZipCompressionMethod compressionMethod, ulong compressedSize, ulong uncompressedSize, int flags, DateTime modificationTime) : base(MetadataType.Zip)
        {
            // The check runs before any value is stored, so a rejected entry keeps no partial
            // properties.
            if (flags < 0) throw new ArgumentOutOfRangeException(nameof(flags), flags, "Flags can't be negative.");
            SetValue(Consts.Zip.Name, name);
            SetValue(Consts.Zip.RawName, rawName);
            // The enum is stored as its int value. The getter casts it back and falls back to 0
            // when the value is absent.
            SetValue(Consts.Zip.CompressionMethod, (int)compressionMethod);
            SetValue(Consts.Zip.CompressedSize, (long)compressedSize);
            SetValue(Consts.Zip.UncompressedSize, (long)uncompressedSize);
            SetValue(Consts.Zip.Flags, flags);
            // The getter returns DateTime.MinValue when no time is stored.
            SetValue(Consts.Zip.ModificationDateTime, modificationTime);
        }

        /// <summary>
        /// Gets the zip file compression method.
        /// </summary>
        /// <value> The zip file compression method. </value>
        public ZipCompressionMethod CompressionMethod { get { return (ZipCompressionMethod)GetValue(Consts.Zip.CompressionMethod).ToStruct<int>(0); } }
        /// <summary>
        /// Gets the zip file size (after compression).
        /// </summary>
        /// <value> The zip file total size. </value>
        public ulong CompressedSize { get { return (ulong)GetValue(Consts.Zip.CompressedSize).ToStruct<long>(0); } }
        /// <summary>
        /// Gets the zip file size (before compression).
        /// </summary>
        /// <value> The zip file total size. </value>
        public ulong UncompressedSize { get { return (ulong)GetValue(Consts.Zip.UncompressedSize).ToStruct<long>(0); } }
        /// <summary>
        /// Gets the zip file flags.
        /// </summary>
        /// <value> The zip file flags. </value>
        public int Flags { get { return GetValue(Consts.Zip.Flags).ToStruct<int>(0); } }
        /// <summary>
        /// Gets the zip file name.
        /// </summary>
        /// <value> The zip file name. </value>
        public string Name { get { return GetValue(Consts.Zip.Name).ToClass<string>(); } }
        /// <summary>
        /// Gets the raw zip file name.
        /// </summary>
        /// <value> The raw zip file name. </value>
        public byte[] RawName { get { return GetValue(Consts.Zip.RawName).ToArray<byte>(); } }
        /// <summary>
        /// Gets the zip file modification time.
        /// </summary>
        /// <value> The zip file modification time. </value>
        public DateTime ModificationDateTime { get { return GetValue(Consts.Zip.ModificationDateTime).ToStruct(DateTime.MinValue); } }

        /// <summary>
        /// This package has no property descriptors; yield break produces an empty sequence and
        /// never null.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetDescriptors() { yield break; }
    }
}
