/*
 * Holds DNG raw-image values as properties in the package store. DngRootPackage fills them through
 * the internal setters, and the public getters read them back. Each getter converts the stored
 * value: strings through ToString, unsigned 32-bit values from long, floats from double, and
 * arrays through ToArray. GetPackageProperties lists every descriptor the package exposes.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Metadata.Formats.Image.Dng
{
    /// <summary>
    /// Package of dng metadata.
    /// </summary>
    public sealed partial class DngPackage : GalnoRas.Metadata.Common.CustomPackage
    {
        /// <summary>
        /// Gets with camera manufacturer.
        /// </summary>
        public string CameraManufacturer
        {
            // Read with ToString rather than ToClass<string>, as are the other string properties
            // in this package.
            get { return GetValue(CameraManufacturerProperty).ToString(); }
        }

        internal void SetCameraManufacturer(string value)
        {
            SetValue(CameraManufacturerProperty, value);
        }

        /// <summary>
        /// Return Colors Count
        /// </summary>
        public int ColorsCount
        {
            // ColorsCount is stored and read as a plain int, with no widening.
            get { return GetValue(ColorsCountProperty).ToStruct<int>(); }
        }

        internal void SetColorsCount(int value)
        {
            SetValue(ColorsCountProperty, value);
        }

        /// <summary>
        /// Gets The description of the document.
        /// </summary>
        public string Description
        {
            get { return GetValue(DescriptionProperty).ToString(); }
        }

        internal void SetDescription(string value)
        {
            SetValue(DescriptionProperty, value);
        }

        /// <summary>
        /// Return Dng Version
        /// </summary>
        public uint DngVersion
        {
            // The uint is stored widened to long, so values above int.MaxValue still fit; for
            // example, 3000000000 is kept as a long 3000000000 and cast back to the same uint.
            get { return (uint)GetValue(DngVersionProperty).ToStruct<long>(); }
        }

        internal void SetDngVersion(uint value)
        {
            SetValue(DngVersionProperty, (long)value);
        }

        /// <summary>
        /// Gets with Filters
        /// </summary>
        public uint Filters
        {
            get { return (uint)GetValue(FiltersProperty).ToStruct<long>(); }
        }

        internal void SetFilters(uint value)
        {
            SetValue(FiltersProperty, (long)value);
        }

        /// <summary>
        /// Gets with IsFoveon
        /// </summary>
        public uint IsFoveon
        {
            // Kept as a uint, not a bool, and stored widened to long like the other uint
            // properties.
            get { return (uint)GetValue(IsFoveonProperty).ToStruct<long>(); }
        }

        internal void SetIsFoveon(uint value)
        {
            SetValue(IsFoveonProperty, (long)value);
        }

        /// <summary>
        /// Gets with Model.
        /// </summary>
        public string Model
        {
            get { return GetValue(ModelProperty).ToString(); }
        }

        internal void SetModel(string value)
        {
            SetValue(ModelProperty, value);
        }

        /// <summary>
        /// Gets with Raw Count
        /// </summary>
        public uint RawCount
        {
            // Same long round trip as DngVersion, Filters, IsFoveon and ShotOrder.
            get { return (uint)GetValue(RawCountProperty).ToStruct<long>(); }
        }

        internal void SetRawCount(uint value)
        {
            SetValue(RawCountProperty, (long)value);
        }

        /// <summary>
        /// Gets Software information
        /// </summary>
        public string Software
        {
            get { return GetValue(SoftwareProperty).ToString(); }
        }

        internal void SetSoftware(string value)
        {
            SetValue(SoftwareProperty, value);
        }

        /// <summary>
        /// Gets with TranslationCfaDng array
        /// </summary>
        public string[] TranslationCfaDng
        {
            // Each string comes straight from the image data parameters' TranslationCfaDng array.
            get { return GetValue(TranslationCfaDngProperty).ToArray<string>(); }
        }

        internal void SetTranslationCfaDng(string[] value)
        {
            SetValue(TranslationCfaDngProperty, value);
        }

        /// <summary>
        /// Gets with Aperture
        /// Aperture = f/number
        /// </summary>
        public float Aperture
        {
            // The setter stores the float as it is passed, while this getter asks for a double and
            // narrows it back to float.
            get { return (float)GetValue(ApertureProperty).ToStruct<double>(); }
        }

        internal void SetAperture(float value)
        {
            SetValue(ApertureProperty, value);
        }

        /// <summary>
        /// Gets Artist of the document.
        /// </summary>
        public string Artist
        {
            get { return GetValue(ArtistProperty).ToString(); }
        }

        internal void SetArtist(string value)
        {
            SetValue(ArtistProperty, value);
        }

        /// <summary>
        /// Gets focal info if available. 
        /// </summary>
        public float FocalLength
        {
            get { return (float)GetValue(FocalLengthProperty).ToStruct<double>(); }
        }

        internal void SetFocalLength(float value)
        {
            SetValue(FocalLengthProperty, value);
        }

        /// <summary>
        /// Gets Gps data.
        /// </summary>
        public uint[] GpsData
        {
            // GPS values are a uint array, set unchanged from the other-parameters group.
            get { return GetValue(GpsDataProperty).ToArray<uint>(); }
        }

        internal void SetGpsData(uint[] value)
        {
            SetValue(GpsDataProperty, value);
        }

        /// <summary>
        /// Gets with Iso speed.
        /// Return iso_speed (camera sensor speed)
        /// </summary>
        public float IsoSpeed
        {
            // IsoSpeed, FocalLength, ShutterSpeed and Aperture share one pattern: a float is set,
            // a double is read and then cast to float.
            get { return (float)GetValue(IsoSpeedProperty).ToStruct<double>(); }
        }

        internal void SetIsoSpeed(float value)
        {
            SetValue(IsoSpeedProperty, value);
        }

        /// <summary>
        /// Gets with ShotOrder
        /// </summary>
        public uint ShotOrder
        {
            get { return (uint)GetValue(ShotOrderProperty).ToStruct<long>(); }
        }

        internal void SetShotOrder(uint value)
        {
            SetValue(ShotOrderProperty, (long)value);
        }

        /// <summary>
        /// Gets with ShutterSpeed
        /// </summary>
        public float ShutterSpeed
        {
            get { return (float)GetValue(ShutterSpeedProperty).ToStruct<double>(); }
        }

        internal void SetShutterSpeed(float value)
        {
            SetValue(ShutterSpeedProperty, value);
        }

        /// <summary>
        /// Gets with Timestamp
        /// </summary>
        public long Timestamp
        {
            // Timestamp is stored as a long directly, with no widening or narrowing.
            get { return GetValue(TimestampProperty).ToStruct<long>(); }
        }

        internal void SetTimestamp(long value)
        {
            SetValue(TimestampProperty, value);
        }

        /// <summary>
        /// All eighteen descriptors appear, in two alphabetical runs: ColorsCount through
        /// TranslationCfaDng, then Aperture through Timestamp. Callers receive them in this order.
        /// </summary>
        internal override IEnumerable<GalnoRas.Metadata.Common.PropertyDescriptor> GetPackageProperties()
        {
            return new GalnoRas.Metadata.Common.PropertyDescriptor[] 
            {
                ColorsCountProperty,
                DngVersionProperty,
                FiltersProperty,
                IsFoveonProperty,
                ModelProperty,
                RawCountProperty,
                SoftwareProperty,
                TranslationCfaDngProperty,
                ApertureProperty,
                ArtistProperty,
                CameraManufacturerProperty,
                DescriptionProperty,
                FocalLengthProperty,
                GpsDataProperty,
                IsoSpeedProperty,
                ShotOrderProperty,
                ShutterSpeedProperty,
                TimestampProperty,
            };
        }
    }
}
