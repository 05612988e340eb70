using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;

namespace GalnoRas.Metadata.Standards.Exif
{
    /// <summary>
    /// Represents GPS Exif information.
    /// </summary>
    public sealed class ExifGpsPackage : ExifDictionaryBasePackage
    {
        /// <summary>
        /// Tags passed in are stored as given, with descriptors created for them by the base class.
        /// </summary>
        internal ExifGpsPackage(TiffTag[] tags) : base(tags)
        {
        }

        /// <summary>
        /// Gets or sets Altitude above sea level in meters.
        /// </summary>
        public TiffRational Altitude
        {
            // Like every property here, the getter gives null when the tag is absent, and setting
            // null removes the tag.
            get => GetValue<TiffRational>(TiffTagID.GpsAltitude);
            set => AddRational(TiffTagID.GpsAltitude, value);
        }

        /// <summary>
        /// Gets or sets Altitude above sea level or below sea level.
        /// </summary>
        public ExifGpsAltitudeRef? AltitudeRef
        {
            get => GetNullableValue<ExifGpsAltitudeRef>(TiffTagID.GpsAltitudeRef);
            // The enum is narrowed to byte and then widened to long, and AddNumericTag narrows it
            // back into a one-byte Byte tag. Null removes the tag.
            set => AddNumericTag(TiffTagID.GpsAltitudeRef,
                TiffTagType.Byte,
                value == null
                    ? (long?)null
                    : (byte)value);
        }

        /// <summary>
        /// Gets or sets free-format area information.
        /// </summary>
        public byte[] AreaInformation
        {
            // Written with type Undefined, while VersionID uses Byte. Both take byte[], and
            // tagType alone decides which tag class is built.
            get => GetArrayValue<byte>(TiffTagID.GpsAreaInformation);
            set => AddArrayTag(TiffTagID.GpsAreaInformation, TiffTagType.Undefined, value);
        }

        /// <summary>
        /// Gets or sets GPS data format date and time.
        /// </summary>
        public string DateStamp
        {
            // Stored as an ASCII tag. If the same ID holds a tag of another type, the getter
            // returns null.
            get => GetArrayValue(TiffTagID.GpsDateStamp);
            set => AddString(TiffTagID.GpsDateStamp, value);
        }

        /// <summary>
        /// Gets or sets GPS Destination Bearing.
        /// </summary>
        public TiffRational DestBearing
        {
            get => GetValue<TiffRational>(TiffTagID.GpsDestBearing);
            set => AddRational(TiffTagID.GpsDestBearing, value);
        }

        /// <summary>
        /// Gets or sets GPS Destination Bearing Ref.
        /// </summary>
        public string DestBearingRef
        {
            get => GetArrayValue(TiffTagID.GpsDestBearingRef);
            set => AddString(TiffTagID.GpsDestBearingRef, value);
        }

        /// <summary>
        /// Gets or sets GPS Destination Distance.
        /// </summary>
        public TiffRational DestDistance
        {
            get => GetValue<TiffRational>(TiffTagID.GpsDestDistance);
            set => AddRational(TiffTagID.GpsDestDistance, value);
        }

        /// <summary>
        /// Gets or sets GPS Destination Distance Ref.
        /// </summary>
        public string DestDistanceRef
        {
            get => GetArrayValue(TiffTagID.GpsDestDistanceRef);
            set => AddString(TiffTagID.GpsDestDistanceRef, value);
        }

        /// <summary>
        /// Gets or sets GPS Destination Latitude.
        /// </summary>
        public TiffRational[] DestLatitude
        {
            // Any length is accepted. Only null removes the tag.
            get => GetArrayValue<TiffRational>(TiffTagID.GpsDestLatitude);
            set => AddRationalArray(TiffTagID.GpsDestLatitude, value);
        }

        /// <summary>
        /// Gets or sets GPS Destination Latitude Ref.
        /// </summary>
        public string DestLatitudeRef
        {
            get => GetArrayValue(TiffTagID.GpsDestLatitudeRef);
            set => AddString(TiffTagID.GpsDestLatitudeRef, value);
        }

        /// <summary>
        /// Gets or sets GPS Destination Longitude.
        /// </summary>
        public TiffRational[] DestLongitude
        {
            get => GetArrayValue<TiffRational>(TiffTagID.GpsDestLongitude);
            set => AddRationalArray(TiffTagID.GpsDestLongitude, value);
        }

        /// <summary>
        /// Gets or sets GPS Destination Longitude Ref.
        /// </summary>
        public string DestLongitudeRef
        {
            get => GetArrayValue(TiffTagID.GpsDestLongitudeRef);
            set => AddString(TiffTagID.GpsDestLongitudeRef, value);
        }

        /// <summary>
        /// Gets or sets differential correction.
        /// </summary>
        public int? Differential
        {
            get => GetNullableValue<int>(TiffTagID.GpsDifferential);
            // Stored as Short, meaning one ushort, although the property is int. Values outside
            // 0..65535 wrap, so 65536 is stored as 0 and -1 as 65535.
            set => AddNumericTag(TiffTagID.GpsDifferential, TiffTagType.Short, value);
        }

        /// <summary>
        /// Gets or sets GPS DOP (data degree of precision).
        /// </summary>
        public TiffRational DataDegreeOfPrecision
        {
            get => GetValue<TiffRational>(TiffTagID.GpsDop);
            set => AddRational(TiffTagID.GpsDop, value);
        }

        /// <summary>
        /// Gets or sets indicates the direction of the image when it was captured. The range is from 0.00 to 359.99.
        /// </summary>
        public TiffRational ImgDirection
        {
            // The 0.00 to 359.99 range is not checked. Any rational is stored.
            get => GetValue<TiffRational>(TiffTagID.GpsImgDirection);
            set => AddRational(TiffTagID.GpsImgDirection, value);
        }

        /// <summary>
        /// Gets or sets direction of image.
        /// </summary>
        public string ImgDirectionRef
        {
            get => GetArrayValue(TiffTagID.GpsImgDirectionRef);
            set => AddString(TiffTagID.GpsImgDirectionRef, value);
        }

        /// <summary>
        /// Gets or sets latitude.
        /// </summary>
        public TiffRational[] Latitude
        {
            // The setter accepts any number of rationals. An empty array is stored, not removed.
            // LatitudeRef is a separate tag and is not updated by this setter.
            get => GetArrayValue<TiffRational>(TiffTagID.GpsLatitude);
            set => AddRationalArray(TiffTagID.GpsLatitude, value);
        }

        /// <summary>
        /// Gets or sets north or south latitude.
        /// </summary>
        public string LatitudeRef
        {
            get => GetArrayValue(TiffTagID.GpsLatitudeRef);
            set => AddString(TiffTagID.GpsLatitudeRef, value);
        }

        /// <summary>
        /// Gets or sets east or west longitude.
        /// </summary>
        public TiffRational[] Longitude
        {
            // Longitude and LongitudeRef are independent tags. Each must be set on its own.
            get => GetArrayValue<TiffRational>(TiffTagID.GpsLongitude);
            set => AddRationalArray(TiffTagID.GpsLongitude, value);
        }

        /// <summary>
        /// Gets or sets east or west longitude.
        /// </summary>
        public string LongitudeRef
        {
            get => GetArrayValue(TiffTagID.GpsLongitudeRef);
            set => AddString(TiffTagID.GpsLongitudeRef, value);
        }

        /// <summary>
        /// Gets or sets geodetic survey data used by the GPS receiver.
        /// </summary>
        public string MapDatum
        {
            get => GetArrayValue(TiffTagID.GpsMapDatum);
            set => AddString(TiffTagID.GpsMapDatum, value);
        }

        /// <summary>
        /// Gets or sets GPS mode of measurement.
        /// </summary>
        public string MeasureMode
        {
            get => GetArrayValue(TiffTagID.GpsMeasureMode);
            set => AddString(TiffTagID.GpsMeasureMode, value);
        }

        /// <summary>
        /// Gets or sets name of GPS processing method.
        /// </summary>
        public byte[] ProcessingMethod
        {
            get => GetArrayValue<byte>(TiffTagID.GpsProcessingMethod);
            set => AddArrayTag(TiffTagID.GpsProcessingMethod, TiffTagType.Undefined, value);
        }

        /// <summary>
        /// Gets or sets GPS satellites used for measurements.
        /// </summary>
        public string Satellites
        {
            get => GetArrayValue(TiffTagID.GpsSatellites);
            set => AddString(TiffTagID.GpsSatellites, value);
        }

        /// <summary>
        /// Gets or sets speed of GPS receiver.
        /// </summary>
        public TiffRational Speed
        {
            get => GetValue<TiffRational>(TiffTagID.GpsSpeed);
            set => AddRational(TiffTagID.GpsSpeed, value);
        }

        /// <summary>
        /// Gets or sets unit used to express GPS receiver speed of movement.
        /// </summary>
        public string SpeedRef
        {
            get => GetArrayValue(TiffTagID.GpsSpeedRef);
            set => AddString(TiffTagID.GpsSpeedRef, value);
        }

        /// <summary>
        /// Gets or sets GPS receiver status.
        /// </summary>
        public string Status
        {
            get => GetArrayValue(TiffTagID.GpsStatus);
            set => AddString(TiffTagID.GpsStatus, value);
        }

        /// <summary>
        /// Gets or sets GPS time (atomic clock).
        /// </summary>
        public TiffRational[] TimeStamp
        {
            // The number of elements is not checked. The array is stored as given.
            get => GetArrayValue<TiffRational>(TiffTagID.GpsTimeStamp);
            set => AddRationalArray(TiffTagID.GpsTimeStamp, value);
        }

        /// <summary>
        /// Gets or sets course of GPS receiving.
        /// </summary>
        public TiffRational GpsTrack
        {
            get => GetValue<TiffRational>(TiffTagID.GpsTrack);
            set => AddRational(TiffTagID.GpsTrack, value);
        }

        /// <summary>
        /// Gets or sets reference for GPS track.
        /// </summary>
        public string TrackRef
        {
            get => GetArrayValue(TiffTagID.GpsTrackRef);
            set => AddString(TiffTagID.GpsTrackRef, value);
        }


        /// <summary>
        /// Gets or sets GPS ID version.
        /// </summary>
        public byte[] VersionID
        {
            get => GetArrayValue<byte>(TiffTagID.GpsVersionID);
            // Written as Byte, not Undefined, unlike AreaInformation and ProcessingMethod.
            set => AddArrayTag(TiffTagID.GpsVersionID, TiffTagType.Byte, value);
        }

        /// <summary>
        /// Returns a new collection on every access.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> PropertyDescriptors => new GpsDescriptorCollection();
    }
}
