/*
 * Exposes the file-level properties of a WMV/WMA/ASF file as typed values kept in the base
 * package's key/value store. Each value has a public getter and an internal setter that share one
 * StringTable tag key, so a getter reads back only what its setter stored. Some values change form
 * on the way in and out. The GUID is kept as bytes, the flags as an int, and the descriptors
 * inside a collection object. GetProperties lists the six properties and their types.
 */
using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    ///     Represents WMV/WMA/ASF format file.
    /// </summary>
    public class AsfPackage : CustomPackage
    {
        /// <summary>
        ///     Gets the file ID.
        /// </summary>
        /// <value>The file identifier.</value>
        public Guid FileID
        {
            // Rebuilds the GUID from the byte array that SetFileID stored; the Guid constructor
            // needs exactly 16 bytes.
            get { return new Guid(GetValue(StringTable.GetTagName(-510350727)).ToArray<byte>()); }
        }

        internal void SetFileID(Guid value)
        {
            // ToByteArray yields the 16-byte form that the FileID getter expects, and the tag id
            // must match the getter's.
            SetValue(StringTable.GetTagName(-510350727), (object)value.ToByteArray());
        }

        /// <summary>
        ///     Gets the date of creation.
        /// </summary>
        /// <value>The creation date.</value>
        public DateTime CreationDate
        {
            // DateTime.MinValue is passed to ToStruct as the fallback value.
            get { return GetValue(StringTable.GetTagName(-510285461)).ToStruct<DateTime>(DateTime.MinValue); }
        }

        internal void SetCreationDate(DateTime value)
        {
            SetValue(StringTable.GetTagName(-510285461), (object)value);
        }

        /// <summary>
        ///     Gets the flags.
        /// </summary>
        /// <value>The flags.</value>
        public AsfFilePropertyFlags Flags
        {
            // The flags are stored as a plain int, so the getter reads an int, with 0 as the
            // fallback, and casts it back to the enum.
            get { return (AsfFilePropertyFlags)GetValue(StringTable.GetTagName(-510276442)).ToStruct<int>(default(int)); }
        }

        internal void SetFlags(AsfFilePropertyFlags value)
        {
            // Casting to int keeps the stored type in line with the ToStruct<int> read in Flags.
            SetValue(StringTable.GetTagName(-510276442), (object)(int)value);
        }

        /// <summary>
        ///     Gets the stream properties.
        /// </summary>
        /// <value>The stream properties.</value>
        public AsfBaseStreamProperty[] StreamProperties
        {
            get { return GetValue(StringTable.GetTagName(-510350780)).ToArray<AsfBaseStreamProperty>(); }
        }

        internal void SetStreamProperties(AsfBaseStreamProperty[] value)
        {
            SetValue(StringTable.GetTagName(-510350780), (object)value);
        }

        /// <summary>
        ///     Gets the metadata descriptors.
        /// </summary>
        /// <value>The metadata descriptors.</value>
        public AsfBaseDescriptor[] MetadataDescriptors
        {
            // The value is stored as an AsfMetadataDescriptorCollection, so it is converted to
            // that class first and then flattened to an array.
            get { return GetValue(StringTable.GetTagName(-510350755)).ToClass<AsfMetadataDescriptorCollection>().ToArray(); }
        }

        internal void SetMetadataDescriptors(AsfBaseDescriptor[] value)
        {
            // Wraps the array in a collection, which the MetadataDescriptors getter unwraps again.
            SetValue(StringTable.GetTagName(-510350755), (object)new AsfMetadataDescriptorCollection(value));
        }

        /// <summary>
        ///     Gets the codec information.
        /// </summary>
        /// <value>The codec information.</value>
        public AsfCodec[] CodecInformation
        {
            get { return GetValue(StringTable.GetTagName(-510350789)).ToArray<AsfCodec>(); }
        }

        internal void SetCodecInformation(AsfCodec[] value)
        {
            SetValue(StringTable.GetTagName(-510350789), (object)value);
        }

        /// <summary>
        /// Each descriptor's type must match the return type of its property's getter, and the
        /// property name is passed for both name arguments.
        /// </summary>
        internal override System.Collections.Generic.IEnumerable<PropertyDescriptor> GetProperties()
        {
            return new[]
            {
                new PropertyDescriptor(typeof(Guid), nameof(FileID), nameof(FileID)),
                new PropertyDescriptor(typeof(DateTime), nameof(CreationDate), nameof(CreationDate)),
                new PropertyDescriptor(typeof(AsfFilePropertyFlags), nameof(Flags), nameof(Flags)),
                new PropertyDescriptor(typeof(AsfBaseStreamProperty[]), nameof(StreamProperties), nameof(StreamProperties)),
                new PropertyDescriptor(typeof(AsfBaseDescriptor[]), nameof(MetadataDescriptors), nameof(MetadataDescriptors)),
                new PropertyDescriptor(typeof(AsfCodec[]), nameof(CodecInformation), nameof(CodecInformation)),
            };
        }
    }
}
