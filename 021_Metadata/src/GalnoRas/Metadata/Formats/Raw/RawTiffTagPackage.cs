/*
 * Holds the top-level raw tag values of a TIFF-structured image together with its nested directory
 * packages. The constructor stores the Exif and GPS packages as entries right away, while the
 * three IFD packages are added later through their internal setters. Like the scalar, string and
 * array values, they all go through the base class's SetValue and GetValue under names from
 * StringTable. The header offset and three directory pointers are plain fields outside that store.
 * ImageDescription is the only public property with a setter; every other public member only
 * reads.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Exif.Directory;

namespace GalnoRas.Metadata.Formats.Raw
{
    /// <summary>
    /// Represents the raw data of the TIFF format.
    /// </summary>
    public sealed class RawTiffTagPackage : RawDictionaryBasePackage
    {
        #region Service Fields

        /// <summary>
        /// Unsigned, unlike the three long pointer fields below. All four start at 0 and change
        /// only through their internal setters.
        /// </summary>
        private uint tiffHeaderOffset;
        /// <summary>
        /// These pointers are kept apart from the RawIFD1Package, RawIFD2Package and RawIFD3Package
        /// entries and from each of those packages' own offset field, so setting one does not
        /// update the others.
        /// </summary>
        private long firstIfdPointer;
        private long secondIfdPointer;
        private long thirdIfdPointer;

        #endregion

        #region Service Constructors

        /// <summary>
        /// Stores both packages through their setters, so the Exif and GPS entries are in place
        /// from construction, before any IFD package is added.
        /// </summary>
        internal RawTiffTagPackage(RawExifTagPackage exifDirectory, GpsIfdPackage gpsDirectory)
        {
            SetRawExifTagPackage(exifDirectory);
            SetGpsIfdPackage(gpsDirectory);
        }

        #endregion

        #region Service Properties
        internal uint GetTiffHeaderOffset()
        {
            return tiffHeaderOffset;
        }
        internal void SetTiffHeaderOffset(uint value)
        {
            tiffHeaderOffset = value;
        }
        /// <summary>
        /// Each getter returns only what its paired setter last stored; nothing in this class
        /// derives one pointer from another or from the header offset.
        /// </summary>
        internal long GetFirstIfdPointer()
        {
            return firstIfdPointer;
        }
        internal void SetFirstIfdPointer(long value)
        {
            firstIfdPointer = value;
        }
        internal long GetSecondIfdPointer()
        {
            return secondIfdPointer;
        }
        internal void SetSecondIfdPointer(long value)
        {
            secondIfdPointer = value;
        }
        internal long GetThirdIfdPointer()
        {
            return thirdIfdPointer;
        }
        internal void SetThirdIfdPointer(long value)
        {
            thirdIfdPointer = value;
        }
        #endregion

        #region Service Methods

        /// <summary>
        /// Returns a new PropertyDescriptorList4 on each call, a different list type from the
        /// Ifd1DescriptorList used by the directory packages.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            return new PropertyDescriptorList4();
        }

        #endregion

        #region Metadata Properties

        /// <summary>
        /// Gets the first IFD package.
        /// </summary>
        public RawIFD1Package RawIFD1Package
        {
            // Nested packages are stored as object entries and read back through ToClass, not
            // ToStruct.
            get { return GetValue(StringTable.GetTagName(-510352849)).ToClass<RawIFD1Package>(); }
        }
        /// <summary>
        /// Stores the given package object under its entry name; the package's own first-IFD offset
        /// field is not touched here.
        /// </summary>
        internal void SetRawIFD1Package(RawIFD1Package value)
        {
            SetValue(StringTable.GetTagName(-510352849), (object)value);
        }
        /// <summary>
        /// Gets the second IFD package.
        /// </summary>
        public RawIFD2Package RawIFD2Package
        {
            get { return GetValue(StringTable.GetTagName(-510352835)).ToClass<RawIFD2Package>(); }
        }
        internal void SetRawIFD2Package(RawIFD2Package value)
        {
            SetValue(StringTable.GetTagName(-510352835), (object)value);
        }
        /// <summary>
        /// Gets the third IFD package.
        /// </summary>
        public RawIFD3Package RawIFD3Package
        {
            get { return GetValue(StringTable.GetTagName(-510352877)).ToClass<RawIFD3Package>(); }
        }
        internal void SetRawIFD3Package(RawIFD3Package value)
        {
            SetValue(StringTable.GetTagName(-510352877), (object)value);
        }
        /// <summary>
        /// Gets the raw Exif TIFF tags package.
        /// </summary>
        public RawExifTagPackage RawExifTagPackage
        {
            // Returns whatever the constructor or a later SetRawExifTagPackage call stored. Its
            // entry name differs from that of the long EXIF property, so the two are independent.
            get { return GetValue(StringTable.GetTagName(-510352927)).ToClass<RawExifTagPackage>(); }            
        }
        internal void SetRawExifTagPackage(RawExifTagPackage value)
        {
            SetValue(StringTable.GetTagName(-510352927), (object)value);
        }
        /// <summary>
        /// Gets the GPS IFD package.
        /// </summary>
        public GpsIfdPackage GpsIfdPackage
        {
            get { return GetValue(StringTable.GetTagName(-510352903)).ToClass<GpsIfdPackage>();}
        }
        internal void SetGpsIfdPackage(GpsIfdPackage value)
        {
            SetValue(StringTable.GetTagName(-510352903), (object)value);
        }
        /// <summary>
        /// Gets image width value.
        /// </summary>
        public ushort ImageWidth
        {
            // Member access binds tighter than the cast, so the ushort cast applies to the long
            // returned by ToStruct, as in the parenthesized form used by Compression.
            // SetImageWidth(3000) stores 3000L and this returns 3000.
            get { return (ushort)GetValue(StringTable.GetTagName(-510345243)).ToStruct<long>(0L);}            
        }
        internal void SetImageWidth(ushort value)
        {
            // Widening to long keeps the stored type equal to what the getter asks ToStruct for.
            // The two IFD packages' ImageWidth uses the same name number.
            SetValue(StringTable.GetTagName(-510345243), (object)(long)value);
        }
        /// <summary>
        /// Gets image height value.
        /// </summary>
        public ushort ImageHeight
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510347241)).ToStruct<long>(0L); }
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
            // Arrays go in as the array object and come back through ToArray<ushort>, without the
            // long widening used for single ushort values.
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
            // The parentheses around the cast give the same result as the unparenthesized form
            // used by ImageWidth.
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345279)).ToStruct<long>(0L)); }
        }
        internal void SetCompression(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345279), (object)(long)value);
        }
        /// <summary>
        /// Gets photometric interpretation value.
        /// </summary>
        public ushort PhotometricInterpretation
        {
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345257)).ToStruct<long>(0L));}
        }
        internal void SetPhotometricInterpretation(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345257), (object)(long)value);
        }
        /// <summary>
        /// Gets or sets description of image.
        /// </summary>
        public string ImageDescription
        {
            // Strings are read by calling ToString on the value GetValue returns, not by a typed
            // conversion.
            get { return GetValue(StringTable.GetTagName(-510347202)).ToString(); }
            // The only public setter in this package, so code outside the assembly can change this
            // entry but no other.
            set { SetValue(StringTable.GetTagName(-510347202), (object)value);}
        }
        /// <summary>
        /// Gets camera equipment.
        /// </summary>
        public string Make
        {
            // Same ToString read as ImageDescription, but writes go only through the internal
            // SetMake.
            get { return GetValue(StringTable.GetTagName(-510345228)).ToString();}
        }
        internal void SetMake(string value)
        {
            SetValue(StringTable.GetTagName(-510345228), (object)value);
        }
        /// <summary>
        /// Gets camera model.
        /// </summary>
        public string Model
        {
            get { return GetValue(StringTable.GetTagName(-510294583)).ToString(); }
        }
        internal void SetModel(string value)
        {
            SetValue(StringTable.GetTagName(-510294583), (object)value);
        }
        /// <summary>
        /// Gets strip offset value.
        /// </summary>
        public long StripOffset
        {
            get { return GetValue(StringTable.GetTagName(-510345442)).ToStruct<long>(0L); }
        }
        internal void SetStripOffset(long value)
        {
            SetValue(StringTable.GetTagName(-510345442), (object)value);
        }
        /// <summary>
        /// Gets image orientation.
        /// </summary>
        public ushort Orientation
        {
            // Same unparenthesized cast as ImageWidth: the long from ToStruct is narrowed to
            // ushort.
            get { return (ushort)GetValue(StringTable.GetTagName(-510345289)).ToStruct<long>(0L);}
        }
        internal void SetOrientation(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345289), (object)(long)value);
        }
        /// <summary>
        /// Gets samples per pixel value.
        /// </summary>
        public ushort SamplesPerPixel
        {
            // Samples per pixel widens on store and narrows on read, like the other single ushort
            // values.
            get { return (ushort)GetValue(StringTable.GetTagName(-510345339)).ToStruct<long>(0L); }
        }
        internal void SetSamplesPerPixel(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345339), (object)(long)value);
        }
        /// <summary>
        /// Gets row per strip value.
        /// </summary>
        public long RowsPerStrip
        {
            // Kept as long throughout, and stored under a different name number from the ushort
            // RowPerStrip of RawIFD2Package.
            get { return GetValue(StringTable.GetTagName(-510345492)).ToStruct<long>(0L); }
        }
        internal void SetRowsPerStrip(long value)
        {
            SetValue(StringTable.GetTagName(-510345492), (object)value);
        }
        /// <summary>
        /// Gets strip bytes count value.
        /// </summary>
        public long StripByteCounts
        {
            // Strip offset and byte count are single long values here, each stored and read
            // without conversion.
            get { return GetValue(StringTable.GetTagName(-510345535)).ToStruct<long>(0L); }
        }
        internal void SetStripByteCounts(long value)
        {
            SetValue(StringTable.GetTagName(-510345535), (object)value);
        }
        /// <summary>
        /// Gets X dimension resolution.
        /// </summary>
        public float XResolution
        {
            // The setter boxes a double, and the getter reads that double and narrows it back to
            // float. For example, 72f comes back as 72f.
            get { return (float)GetValue(StringTable.GetTagName(-510345433)).ToStruct<double>(0d);}
        }
        internal void SetXResolution(float value)
        {
            // The float is widened to double so the stored type matches the getter's
            // ToStruct<double>, as the ushort setters widen to long.
            SetValue(StringTable.GetTagName(-510345433), (object)(double)value);
        }
        /// <summary>
        /// Gets Y dimension resolution.
        /// </summary>
        public float YResolution
        {
            // Follows the same double storage as XResolution, so SetYResolution(300f) stores 300.0
            // and this returns 300f.
            get { return (float)GetValue(StringTable.GetTagName(-510345419)).ToStruct<double>(0d); }
        }
        internal void SetYResolution(float value)
        {
            SetValue(StringTable.GetTagName(-510345419), (object)(double)value);
        }
        /// <summary>
        /// Gets planar configuration value.
        /// </summary>
        public ushort PlanarConfiguration 
        {
            // Planar configuration follows the same ushort-to-long pattern and shares its name
            // number with RawIFD2Package.PlanarConfiguration.
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345313)).ToStruct<long>(0L));}
        }
        internal void SetPlanarConfiguration(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345313), (object)(long)value);
        }
        /// <summary>
        /// Gets resolution unit.
        /// </summary>
        public ushort ResolutionUnit 
        {
            // Resolution unit uses the widen-to-long, narrow-to-ushort pattern, not the double
            // route of the two resolutions.
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345461)).ToStruct<long>(0L));}
        }
        internal void SetResolutionUnit(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345461), (object)(long)value);
        }
        /// <summary>
        /// Gets transfer function.
        /// </summary>
        public ushort[] TransferFunction
        {
            // The transfer function is a ushort array handed in and read back whole, with no
            // per-element conversion in this class.
            get { return GetValue(StringTable.GetTagName(-510345579)).ToArray<ushort>(); }
        }
        internal void SetTransferFunction(ushort[] value)
        {
            SetValue(StringTable.GetTagName(-510345579), (object)value);
        }
        /// <summary>
        /// Gets software name.
        /// </summary>
        public string Software
        {
            get { return GetValue(StringTable.GetTagName(-510294645)).ToString(); }
        }
        internal void SetSoftware(string value)
        {
            SetValue(StringTable.GetTagName(-510294645), (object)value);
        }
        /// <summary>
        /// Gets image creation time.
        /// </summary>
        public string DateTime
        {
            // The creation time is kept as a string, not parsed into a date, and read back with
            // ToString.
            get { return GetValue(StringTable.GetTagName(-510347219)).ToString(); }
        }
        internal void SetDateTime(string value)
        {
            SetValue(StringTable.GetTagName(-510347219), (object)value);
        }
        /// <summary>
        /// Gets image author name.
        /// </summary>
        public string Artist 
        {
            get { return GetValue(StringTable.GetTagName(-510283035)).ToString(); }
        }
        internal void SetArtist(string value)
        {
            SetValue(StringTable.GetTagName(-510283035), (object)value);
        }
        /// <summary>
        /// Gets white point chromaticity.
        /// </summary>
        public double[] WhitePoint 
        {
            // Double arrays are boxed as given; unlike the float resolutions, nothing is narrowed
            // on the way out.
            get { return GetValue(StringTable.GetTagName(-510345618)).ToArray<double>();}
        }
        internal void SetWhitePoint(double[] value)
        {
            SetValue(StringTable.GetTagName(-510345618), (object)value);
        }
        /// <summary>
        /// Gets chromaticities of primaries.
        /// </summary>
        public double[] PrimaryChromaticities 
        {
            get { return GetValue(StringTable.GetTagName(-510345603)).ToArray<double>();}
        }
        internal void SetPrimaryChromaticities(double[] value)
        {
            SetValue(StringTable.GetTagName(-510345603), (object)value);
        }
        /// <summary>
        /// Gets jpeg interchange format value.
        /// </summary>
        public long JpegInterchangeFormat
        {
            // Both JPEG interchange values are plain long entries with no conversion either way.
            get { return GetValue(StringTable.GetTagName(-510345509)).ToStruct<long>(0L); }
        }
        internal void SetJpegInterchangeFormat(long value)
        {
            SetValue(StringTable.GetTagName(-510345509), (object)value);
        }
        /// <summary>
        /// Gets jpeg interchange format length value.
        /// </summary>
        public long JpegInterchangeFormatLength
        {
            get { return GetValue(StringTable.GetTagName(-510345545)).ToStruct<long>(0L); }
        }
        internal void SetJpegInterchangeFormatLength(long value)
        {
            SetValue(StringTable.GetTagName(-510345545), (object)value);
        }
        
        /// <summary>
        /// Gets color space transformation matrix coefficients.
        /// </summary>
        public double[] YCbCrCoefficients
        {
            get { return GetValue(StringTable.GetTagName(-510345639)).ToArray<double>(); }
        }
        internal void SetYCbCrCoefficients(double[] value)
        {
            SetValue(StringTable.GetTagName(-510345639), (object)value);
        }
        /// <summary>
        /// Gets subsampling ratio of Y to C.
        /// </summary>
        public ushort[] YCbCrSubSampling 
        {
            get { return GetValue(StringTable.GetTagName(-510345355)).ToArray<ushort>();}
        }
        internal void SetYCbCrSubSampling(ushort[] value)
        {
            SetValue(StringTable.GetTagName(-510345355), (object)value);
        }
        /// <summary>
        /// Gets YCbCr positions.
        /// </summary>
        public ushort YCbCrPositioning
        {
            // A single ushort, unlike YCbCrSubSampling above, which is stored as a ushort array.
            get { return (ushort)(GetValue(StringTable.GetTagName(-510345394)).ToStruct<long>(0L)); }
        }
        internal void SetYCbCrPositioning(ushort value)
        {
            SetValue(StringTable.GetTagName(-510345394), (object)(long)value);
        }
        /// <summary>
        /// Gets pair of headroom and footroom image data values.
        /// </summary>
        public double[] ReferenceBlackWhite
        {
            // Headroom and footroom pairs are kept as one double array; the class does not split
            // or count the pairs.
            get { return GetValue(StringTable.GetTagName(-510345679)).ToArray<double>(); }
        }
        internal void SetReferenceBlackWhite(double[] value)
        {
            SetValue(StringTable.GetTagName(-510345679), (object)value);
        }
        /// <summary>
        /// Gets image copyright notice.
        /// </summary>
        public string Copyright
        {
            // Read through ToString like the other text entries; SetCopyright stores the string as
            // given.
            get { return GetValue(StringTable.GetTagName(-510292577)).ToString(); }
        }
        internal void SetCopyright(string value)
        {
            SetValue(StringTable.GetTagName(-510292577), (object)value);
        }
        ///<summary>
        ///Gets the Exif IFD value.
        ///</summary>
        public long EXIF
        {
            // A long value stored under its own name, separate from the RawExifTagPackage entry;
            // SetExif is its only writer in this class.
            get { return GetValue(StringTable.GetTagName(-510298382)).ToStruct<long>(0L); }            
        }
        internal void SetExif(long exif)
        {
            SetValue(StringTable.GetTagName(-510298382), (object)exif);
        }
        ///<summary>
        ///Gets the GPS IFD value.
        ///</summary>
        public long GpsIfd
        {
            // Like EXIF, this long is independent of the GpsIfdPackage object entry, so updating
            // the package does not change this number.
            get { return GetValue(StringTable.GetTagName(-510345713)).ToStruct<long>(0L); }            
        }
        internal void SetGpsIfd(long gpsIfd)
        {
            SetValue(StringTable.GetTagName(-510345713), (object)gpsIfd);
        }
        #endregion
    }
}
