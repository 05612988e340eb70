using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw
{
    /// <summary>
    /// Represents Raw GPS IFD metadata package.
    /// </summary>
    public sealed class GpsIfdPackage : RawDictionaryBasePackage
    {
        
        
        /// <summary>
        /// A new descriptor source is built on every read, so two reads never return the same
        /// instance.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> FormatSpecificProperites => new PropertyDescriptorSource();
        
        /// <summary>
        /// Gets the GPS Version ID.
        /// </summary>
        /// <value>
        /// The GPS Version ID.
        /// </value>
        public byte[] GPSVersionID => GetValue(StringTable.GetTagName(-510345702)).ToArray<byte>();

        /// <summary>
        /// Each internal setter below writes under the same StringTable key that its public getter
        /// reads. The two keys must stay identical, or the getter will not see what was set.
        /// </summary>
        internal void SetGpsVersionId(byte[] value)
        {
            SetValue(StringTable.GetTagName(-510345702), (object)value);
        }

        /// <summary>
        /// Gets the Latitude Reference.
        /// </summary>
        /// <value>
        /// The Latitude Reference.
        /// </value>
        public string GPSLatitudeRef => GetValue(StringTable.GetTagName(-510345745)).ToString();

        /// <summary>
        /// This setter does no checking of its own, so any string is stored as given, including one
        /// that is not a single reference letter.
        /// </summary>
        internal void SetGpsLatitudeRef(string value)
        {
            SetValue(StringTable.GetTagName(-510345745), (object)value);
        }

        /// <summary>
        /// Gets the Latitude.
        /// </summary>
        /// <value>
        /// The Latitude.
        /// </value>
        public double[] GPSLatitude => GetValue(StringTable.GetTagName(-510345790)).ToArray<double>();

        /// <summary>
        /// Latitude is stored as a double array, the same element type the getter asks ToArray for.
        /// </summary>
        internal void SetGpsLatitude(double[] value)
        {
            SetValue(StringTable.GetTagName(-510345790), (object)value);
        }

        /// <summary>
        /// Gets the Longitude Reference.
        /// </summary>
        /// <value>
        /// The Longitude Reference.
        /// </value>
        public string GPSLongitudeRef => GetValue(StringTable.GetTagName(-510345776)).ToString();

        internal void SetGpsLongitudeRef(string value)
        {
            SetValue(StringTable.GetTagName(-510345776), (object)value);
        }

        /// <summary>
        /// Gets the Longitude.
        /// </summary>
        /// <value>
        /// The Longitude.
        /// </value>
        public double[] GPSLongitude => GetValue(StringTable.GetTagName(-510345814)).ToArray<double>();

        internal void SetGpsLongitude(double[] value)
        {
            SetValue(StringTable.GetTagName(-510345814), (object)value);
        }

        /// <summary>
        /// Gets the Altitude Reference.
        /// </summary>
        /// <value>
        /// The Altitude Reference.
        /// </value>
        public byte GPSAltitudeRef => (byte)GetValue(StringTable.GetTagName(-510345793)).ToStruct<long>(0L);

        /// <summary>
        /// The byte is widened to long because the getter reads this tag back with
        /// ToStruct&lt;long&gt; and casts to byte. When the tag is absent, the getter's default
        /// gives 0.
        /// </summary>
        internal void SetGpsAltitudeRef(byte value)
        {
            SetValue(StringTable.GetTagName(-510345793), (object)(long)value);
        }

        /// <summary>
        /// Gets the Altitude.
        /// </summary>
        /// <value>
        /// The Altitude.
        /// </value>
        public float GPSAltitude => (float)GetValue(StringTable.GetTagName(-510345838)).ToStruct<double>(0d);

        /// <summary>
        /// The getter reads this tag through ToStruct&lt;double&gt; with a default of 0 and narrows
        /// the result to float, so an absent altitude reads as 0 rather than failing.
        /// </summary>
        internal void SetGpsAltitude(float value)
        {
            SetValue(StringTable.GetTagName(-510345838), (object)(double)value);
        }

        /// <summary>
        /// Gets the Time Stamp.
        /// </summary>
        /// <value>
        /// The Time Stamp.
        /// </value>
        public double[] GPSTimeStamp => GetValue(StringTable.GetTagName(-510345888)).ToArray<double>();

        /// <summary>
        /// The time stamp uses the same double-array form as the coordinates, one element per
        /// stored component.
        /// </summary>
        internal void SetGpsTimeStamp(double[] value)
        {
            SetValue(StringTable.GetTagName(-510345888), (object)value);
        }

        /// <summary>
        /// Gets the GPS Satellites.
        /// </summary>
        /// <value>
        /// The GPS Satellites.
        /// </value>
        public string GPSSatellites => GetValue(StringTable.GetTagName(-510345867)).ToString();

        internal void SetGpsSatellites(string value)
        {
            SetValue(StringTable.GetTagName(-510345867), (object)value);
        }

        /// <summary>
        /// Gets the GPS Status.
        /// </summary>
        /// <value>
        /// The GPS Status.
        /// </value>
        public string GPSStatus => GetValue(StringTable.GetTagName(-510345911)).ToString();

        internal void SetGpsStatus(string value)
        {
            SetValue(StringTable.GetTagName(-510345911), (object)value);
        }

        /// <summary>
        /// Gets the GPS Measure Mode.
        /// </summary>
        /// <value>
        /// The GPS Measure Mode.
        /// </value>
        public string GPSMeasureMode => GetValue(StringTable.GetTagName(-510345895)).ToString();

        internal void SetGpsMeasureMode(string value)
        {
            SetValue(StringTable.GetTagName(-510345895), (object)value);
        }

        /// <summary>
        /// Gets the GPS Data Degree of Precision.
        /// </summary>
        /// <value>
        /// The GPS Data Degree of Precision.
        /// </value>
        public float GPSDOP => (float)GetValue(StringTable.GetTagName(-510345940)).ToStruct<double>(0d);

        /// <summary>
        /// As with altitude, an absent DOP tag reads back as 0 through the getter's default.
        /// </summary>
        internal void SetGpsDOP(float value)
        {
            SetValue(StringTable.GetTagName(-510345940), (object)(double)value);
        }

        /// <summary>
        /// Gets the GPS Speed Reference.
        /// </summary>
        /// <value>
        /// The GPS Speed Reference.
        /// </value>
        public string GPSSpeedRef => GetValue(StringTable.GetTagName(-510345921)).ToString();

        internal void SetGpsSpeedRef(string value)
        {
            SetValue(StringTable.GetTagName(-510345921), (object)value);
        }

        /// <summary>
        /// Gets the GPS Speed.
        /// </summary>
        /// <value>
        /// The GPS Speed.
        /// </value>
        public float GPSSpeed => (float)GetValue(StringTable.GetTagName(-510345971)).ToStruct<double>(0d);

        internal void SetGpsSpeed(float value)
        {
            SetValue(StringTable.GetTagName(-510345971), (object)(double)value);
        }

        /// <summary>
        /// Gets the GPS Track Reference.
        /// </summary>
        /// <value>
        /// The GPS Track Reference.
        /// </value>
        public string GPSTrackRef => GetValue(StringTable.GetTagName(-510345954)).ToString();

        internal void SetGpsTrackRef(string value)
        {
            SetValue(StringTable.GetTagName(-510345954), (object)value);
        }

        /// <summary>
        /// Gets the GPS Track.
        /// </summary>
        /// <value>
        /// The GPS Track.
        /// </value>
        public float GPSTrack => (float)GetValue(StringTable.GetTagName(-510346004)).ToStruct<double>(0d);

        internal void SetGpsTrack(float value)
        {
            SetValue(StringTable.GetTagName(-510346004), (object)(double)value);
        }

        /// <summary>
        /// Gets the GPS Image Direction Reference.
        /// </summary>
        /// <value>
        /// The GPS Image Direction Reference.
        /// </value>
        public string GPSImgDirectionRef => GetValue(StringTable.GetTagName(-510345987)).ToString();

        internal void SetGpsImgDirectionRef(string value)
        {
            SetValue(StringTable.GetTagName(-510345987), (object)value);
        }

        /// <summary>
        /// Gets the GPS Image Direction.
        /// </summary>
        /// <value>
        /// The GPS Image Direction.
        /// </value>
        public float GPSImgDirection => (float)GetValue(StringTable.GetTagName(-510346028)).ToStruct<double>(0d);

        internal void SetGpsImgDirection(float value)
        {
            SetValue(StringTable.GetTagName(-510346028), (object)(double)value);
        }

        /// <summary>
        /// Gets the Geodetic Survey Data Used.
        /// </summary>
        /// <value>
        /// The Geodetic Survey Data Used.
        /// </value>
        public string GPSMapDatum => GetValue(StringTable.GetTagName(-510346066)).ToString();

        /// <summary>
        /// The datum is stored as free text; this setter does not check it against any list.
        /// </summary>
        internal void SetGpsMapDatum(string value)
        {
            SetValue(StringTable.GetTagName(-510346066), (object)value);
        }

        /// <summary>
        /// Gets the GPS Destination Latitude Reference.
        /// </summary>
        /// <value>
        /// The GPS Destination Latitude Reference.
        /// </value>
        public string GPSDestLatitudeRef => GetValue(StringTable.GetTagName(-510346052)).ToString();

        internal void SetGpsDestLatitudeRef(string value)
        {
            SetValue(StringTable.GetTagName(-510346052), (object)value);
        }

        /// <summary>
        /// Gets the GPS Destination Latitude.
        /// </summary>
        /// <value>
        /// The GPS Destination Latitude.
        /// </value>
        public double[] GPSDestLatitude => GetValue(StringTable.GetTagName(-510346085)).ToArray<double>();

        /// <summary>
        /// The destination coordinates mirror GPSLatitude and GPSLongitude in form: a double array
        /// plus a separate reference string.
        /// </summary>
        internal void SetGpsDestLatitude(double[] value)
        {
            SetValue(StringTable.GetTagName(-510346085), (object)value);
        }

        /// <summary>
        /// Gets the GPS Destination Longitude Reference.
        /// </summary>
        /// <value>
        /// The GPS Destination Longitude Reference.
        /// </value>
        public string GPSDestLongitudeRef => GetValue(StringTable.GetTagName(-510346131)).ToString();

        internal void SetGpsDestLongitudeRef(string value)
        {
            SetValue(StringTable.GetTagName(-510346131), (object)value);
        }

        /// <summary>
        /// Gets the GPS Destination Longitude.
        /// </summary>
        /// <value>
        /// The GPS Destination Longitude.
        /// </value>
        public double[] GPSDestLongitude => GetValue(StringTable.GetTagName(-510346165)).ToArray<double>();

        internal void SetGpsDestLongitude(double[] value)
        {
            SetValue(StringTable.GetTagName(-510346165), (object)value);
        }

        /// <summary>
        /// Gets the GPS Destination Bearing Reference.
        /// </summary>
        /// <value>
        /// The GPS Destination Bearing Reference.
        /// </value>
        public string GPSDestBearingRef => GetValue(StringTable.GetTagName(-510346148)).ToString();

        internal void SetGpsDestBearingRef(string value)
        {
            SetValue(StringTable.GetTagName(-510346148), (object)value);
        }

        /// <summary>
        /// Gets the GPS Destination Bearing.
        /// </summary>
        /// <value>
        /// The GPS Destination Bearing.
        /// </value>
        public float GPSDestBearing => (float)GetValue(StringTable.GetTagName(-510346188)).ToStruct<double>(0d);

        internal void SetGpsDestBearing(float value)
        {
            SetValue(StringTable.GetTagName(-510346188), (object)(double)value);
        }

        /// <summary>
        /// Gets the GPS Destination Distance Reference.
        /// </summary>
        /// <value>
        /// The GPS Destination Distance Reference.
        /// </value>
        public string GPSDestDistanceRef => GetValue(StringTable.GetTagName(-510346225)).ToString();

        internal void SetGpsDestDistanceRef(string value)
        {
            SetValue(StringTable.GetTagName(-510346225), (object)value);
        }

        /// <summary>
        /// Gets the GPS Destination Distance.
        /// </summary>
        /// <value>
        /// The GPS Destination Distance.
        /// </value>
        public float GPSDestDistance => (float)GetValue(StringTable.GetTagName(-510352410)).ToStruct<double>(0d);

        /// <summary>
        /// An absent distance reads back as 0, the same as every other float getter in this class.
        /// </summary>
        internal void SetGpsDestDistance(float value)
        {
            SetValue(StringTable.GetTagName(-510352410), (object)(double)value);
        }

        /// <summary>
        /// Gets the GPS Processing method name.
        /// </summary>
        /// <value>
        /// The GPS Processing method name.
        /// </value>
        public string GPSProcessingMethod => GetValue(StringTable.GetTagName(-510352392)).ToString();

        internal void SetGpsProcessingMethod(string value)
        {
            SetValue(StringTable.GetTagName(-510352392), (object)value);
        }

        /// <summary>
        /// Gets the Name of GPS area.
        /// </summary>
        /// <value>
        /// The Name of GPS area.
        /// </value>
        public ushort GPSAreaInformation => (ushort)GetValue(StringTable.GetTagName(-510352426)).ToStruct<long>(0L);

        /// <summary>
        /// The value is widened to long to match the getter's ToStruct&lt;long&gt; read. The getter
        /// casts back to ushort, which in an unchecked context keeps only the low 16 bits, so a
        /// stored 65537 would read as 1. Values that come from this setter always fit.
        /// </summary>
        internal void SetGpsAreaInformation(ushort value)
        {
            SetValue(StringTable.GetTagName(-510352426), (object)(long)value);
        }

        /// <summary>
        /// Gets the GPS Date Stamp.
        /// </summary>
        /// <value>
        /// The GPS Date Stamp.
        /// </value>
        public string GPSDateStamp => GetValue(StringTable.GetTagName(-510352467)).ToString();

        /// <summary>
        /// The date is stored as the given string; this setter applies no format check.
        /// </summary>
        internal void SetGpsDateStamp(string value)
        {
            SetValue(StringTable.GetTagName(-510352467), (object)value);
        }

        /// <summary>
        /// Gets the GPS Differential coding.
        /// </summary>
        /// <value>
        /// The GPS Differential coding.
        /// </value>
        public ushort GPSDifferential => (ushort)GetValue(StringTable.GetTagName(-510352510)).ToStruct<long>(0L);

        /// <summary>
        /// This uses the same long widening as the area information, and the ushort read in the
        /// getter has the same truncation.
        /// </summary>
        internal void SetGpsDifferential(ushort value)
        {
            SetValue(StringTable.GetTagName(-510352510), (object)(long)value);
        }

        /// <summary>
        /// Gets the GPSHPositioningError.
        /// </summary>
        /// <value>
        /// The GPSHPositioningError.
        /// </value>
        public float GPSHPositioningError => (float)GetValue(StringTable.GetTagName(-510352492)).ToStruct<double>(0d);

        /// <summary>
        /// Like the other float values, the getter reads this back as 0 when the tag is missing.
        /// </summary>
        internal void SetGpsHPositioningError(float value)
        {
            SetValue(StringTable.GetTagName(-510352492), (object)(double)value);
        }
    }
}
