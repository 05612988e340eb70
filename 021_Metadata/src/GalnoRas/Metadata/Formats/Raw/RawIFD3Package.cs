/*
 * Stores the values of a third image directory: size, compression, strip placement and four
 * entries named only Unknown. It has no bits-per-sample, photometric, samples-per-pixel, rows or
 * planar entries. Values are kept through the base class's SetValue and GetValue under StringTable
 * names that match those of RawIFD2Package, so a property of the same name reads the same key in
 * both. The directory offset is a separate field filled by SetThirdIfdOffset.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tag;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw
{
    /// <summary>
    /// Represents the raw data of the IFD section.
    /// </summary>
    public sealed class RawIFD3Package : RawDictionaryBasePackage
    {   
        #region Service Fields

        /// <summary>
        /// Stays 0 until SetThirdIfdOffset is called; it is not one of the stored entries.
        /// </summary>
        private long ifdPointer;

        #endregion

        #region Service Properties

        internal long GetThirdIfdOffset()
        {
            return ifdPointer;
        }
        internal void SetThirdIfdOffset(long value)
        {
            ifdPointer = value;
        }

        #endregion

        #region Service Methods

        /// <summary>
        /// Returns a new Ifd1DescriptorList object on each call, the same list type the other two
        /// directory packages return.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            return new Ifd1DescriptorList();
        }

        #endregion

        #region Metadata Properties

        /// <summary>
        /// Gets image width value.
        /// </summary>
        public ushort ImageWidth
        {
            // Reads a long and narrows it to ushort. SetImageWidth stores (object)(long)value, so
            // a width of 6000 goes in as 6000L and comes out as 6000.
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345243)).ToStruct<long>(0L));}            
        }
        internal void SetImageWidth(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345243), (object)(long)value);
        }
        /// <summary>
        /// Gets image height value.
        /// </summary>
        public ushort ImageHeight
        {
            get { return (ushort)(GetValue(StringTable.GetTagName(-510347241)).ToStruct<long>(0L)); }
        }
        internal void SetImageHeight(ushort value)
        {
            SetValue(StringTable.GetTagName(-510347241), (object)(long)value);
        }
        /// <summary>
        /// Gets compression type value.
        /// </summary>
        public ushort Compression
        {
            // Compression follows the same widen-on-store, narrow-on-read pattern as the size
            // properties.
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345279)).ToStruct<long>(0L));}
        }
        internal void SetCompression(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345279), (object)(long)value);
        }
        /// <summary>
        /// Gets strip offset value.
        /// </summary>
        public long StripOffset
        {
            // Read as long with no cast, matching SetStripOffset, which boxes the long unchanged.
            get { return GetValue(StringTable.GetTagName(-510345442)).ToStruct<long>(0L);}
        }
        internal void SetStripOffset(long value)
        {
            SetValue(StringTable.GetTagName(-510345442), (object)value);
        }
        /// <summary>
        /// Gets strip bytes count value.
        /// </summary>
        public long StripByteCounts
        {
            get { return GetValue(StringTable.GetTagName(-510345535)).ToStruct<long>(0L); }
        }
        internal void SetStripByteCounts(long value)
        {
            SetValue(StringTable.GetTagName(-510345535), (object)value);
        }
        /// <summary>
        /// Gets the unknown1. 
        /// </summary>
        public long Unknown1
        {
            get { return GetValue(StringTable.GetTagName(-510352781)).ToStruct<long>(0L); }
        }
        internal void SetUnknown1(long value)
        {
            SetValue(StringTable.GetTagName(-510352781), (object)value);
        }
        /// <summary>
        /// Gets the unknown2.
        /// </summary>
        public long Unknown2
        {
            get { return GetValue(StringTable.GetTagName(-510352772)).ToStruct<long>(0L); }
        }
        internal void SetUnknown2(long value)
        {
            SetValue(StringTable.GetTagName(-510352772), (object)value);
        }
        /// <summary>
        /// Gets the unknown3.
        /// </summary>
        public ushort[] Unknown3
        {
            // Typed ushort[] here, while RawIFD2Package.Unknown3 uses long[] under the same name
            // number, so the element type depends on which directory package holds the entry.
            get { return GetValue(StringTable.GetTagName(-510352819)).ToArray<ushort>(); }
        }
        internal void SetUnknown3(ushort[] value)
        {
            SetValue(StringTable.GetTagName(-510352819), (object)value);
        }
        /// <summary>
        /// Gets the unknown4. 
        /// </summary>
        public long Unknown4
        {
            // Only this directory package has an Unknown4 entry.
            get { return GetValue(StringTable.GetTagName(-510352802)).ToStruct<long>(0L); }
        }
        internal void SetUnknown4(long value)
        {
            SetValue(StringTable.GetTagName(-510352802), (object)value);
        }

        #endregion
    }
}
