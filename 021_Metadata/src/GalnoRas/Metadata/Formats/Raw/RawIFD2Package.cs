/*
 * Stores the values of a second image directory: size, sample layout, compression, strip placement
 * and three entries named only Unknown. Every value except the directory offset goes through the
 * base class's SetValue and GetValue under a name from StringTable. Those names use the same name
 * numbers as the matching properties of RawTiffTagPackage and RawIFD3Package. Single ushort values
 * are widened to long when stored and narrowed back when read, so each getter needs only one
 * ToStruct<long> read.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tag;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw
{
    /// <summary>
    /// Represents the raw data of the IFD section.
    /// </summary>
    public sealed class RawIFD2Package : RawDictionaryBasePackage
    {   
        #region Service Fields

        /// <summary>
        /// The directory offset, kept outside the tag entries and reached only through the two
        /// internal accessors below.
        /// </summary>
        private long ifdPointer;

        #endregion

        #region Service Properties
        internal long GetSecondIfdOffset()
        {
            return ifdPointer;
        }
        internal void SetSecondIfdOffset(long value)
        {
            ifdPointer = value;
        }
        #endregion

        #region Service Methods

        /// <summary>
        /// Hands back a new Ifd1DescriptorList object on each call.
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
            // The stored long is cast to ushort after ToStruct<long> returns, with 0L given to
            // ToStruct. For example, SetImageWidth(4000) stores 4000L and this getter gives back
            // 4000.
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345243)).ToStruct<long>(0L)); }
        }
        internal void SetImageWidth(ushort value)
        {
            // The ushort is widened to long before boxing, so the stored object is a long and
            // matches the ToStruct<long> read in the getter.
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
        /// Gets bits per sample value.
        /// </summary>
        public ushort[] BitsPerSample
        {
            // Arrays are stored as the array object itself, with no widening, and read back
            // through ToArray<ushort>.
            get { return GetValue(StringTable.GetTagName(-510281544)).ToArray<ushort>(); }
        }
        internal void SetBitsPerSample(ushort[] value)
        {
            SetValue(StringTable.GetTagName(-510281544), (object)value);
        }
        /// <summary>
        /// Gets compression type value.
        /// </summary>
        public ushort Compression
        {
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345279)).ToStruct<long>(0L)); }
        }
        /// <summary>
        /// Compression follows the same widen-on-store, narrow-on-read pattern as the size
        /// properties.
        /// </summary>
        internal void SetCompression(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345279), (object)(long)value);
        }
        /// <summary>
        /// Gets photometric interpretation value.
        /// </summary>
        public ushort PhotometricInterpretation
        {
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345257)).ToStruct<long>(0L)); }
        }
        internal void SetPhotometricInterpretation(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345257), (object)(long)value);
        }
        /// <summary>
        /// Gets strip offset value.
        /// </summary>
        public long StripOffset
        {
            // Offsets and byte counts stay long end to end, with no narrowing cast in the getter.
            get { return GetValue(StringTable.GetTagName(-510345442)).ToStruct<long>(0L);}
        }
        internal void SetStripOffset(long value)
        {
            SetValue(StringTable.GetTagName(-510345442), (object)value);
        }
        /// <summary>
        /// Gets samples per pixel value.
        /// </summary>
        public ushort SamplesPerPixel
        {
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345339)).ToStruct<long>(0L));}
        }
        internal void SetSamplesPerPixel(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345339), (object)(long)value);
        }
        /// <summary>
        /// Gets row per strip value.
        /// </summary>
        public ushort RowPerStrip
        {
            // Uses a different name number from RawTiffTagPackage.RowsPerStrip, and narrows to
            // ushort where that property stays long.
            get { return (ushort)(GetValue(StringTable.GetTagName(-510352739)).ToStruct<long>(0L)); }
        }
        internal void SetRowPerStrip(ushort value)
        {
            SetValue(StringTable.GetTagName(-510352739), (object)(long)value);
        }
        /// <summary>
        /// Gets strip bytes count value.
        /// </summary>
        public long StripByteCounts
        {
            get { return GetValue(StringTable.GetTagName(-510345535)).ToStruct<long>(0L);}
        }
        internal void SetStripByteCounts(long value)
        {
            SetValue(StringTable.GetTagName(-510345535), (object)value);
        }
        /// <summary>
        /// Gets planar configuration value.
        /// </summary>
        public ushort PlanarConfiguration 
        {
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345313)).ToStruct<long>(0L));}
        }
        internal void SetPlanarConfiguration(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345313), (object)(long)value);
        }
        /// <summary>
        /// Gets the unknown1. 
        /// </summary>
        public long Unknown1
        {
            // Unknown1 and Unknown2 are plain long entries with no conversion in either direction.
            get { return GetValue(StringTable.GetTagName(-510352781)).ToStruct<long>(0L);}            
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
        public long[] Unknown3
        {
            // Stored and read as long[] here, while RawIFD3Package keeps a ushort[] under the same
            // name number.
            get { return GetValue(StringTable.GetTagName(-510352819)).ToArray<long>(); }
        }
        internal void SetUnknown3(long[] value)
        {
            SetValue(StringTable.GetTagName(-510352819), (object)value);
        }
        #endregion
    }
}
