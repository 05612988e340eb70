namespace GalnoRas.Metadata.Standards.Exif
{
    using GalnoRas.Metadata.Standards.Exif.Enums;
    
    /// <summary>
    /// A plain holder with no validation: every setter stores its value as given, and fields never
    /// set stay at their defaults, so null strings and arrays, 0 for Differential and the zero
    /// value of ExifGPSAltitudeRef. Readers must treat any of these as "not present".
    /// </summary>
    public class GpsInfo
    {
        #region Fields

        /// <summary>
        /// EXIF altitude has no sign. Whether it lies above or below sea level is carried only by
        /// AltitudeRef, so set both together.
        /// </summary>
        private Rational altitude;
        private ExifGPSAltitudeRef altitudeRef;
        /// <summary>
        /// Kept as raw bytes, because in EXIF this value starts with a character-code header. No
        /// text decoding happens here.
        /// </summary>
        private byte[] areaInformation;
        private string dateStamp;
        private Rational destBearing;
        private string destBearingRef;
        private Rational destDistance;
        private string destDistanceRef;
        private Rational[] destLatitude;
        private string destLatitudeRef;
        private Rational[] destLongitude;
        private string destLongitudeRef;
        /// <summary>
        /// In EXIF, 0 means no differential correction and 1 means correction was applied. The
        /// ushort type allows other values, and nothing here rejects them.
        /// </summary>
        private ushort differential;
        private Rational dataDegreeOfPrecision;
        private Rational imgDirection;
        private string imgDirectionRef;
        /// <summary>
        /// EXIF stores latitude as three rationals: degrees, minutes and seconds. For example 40/1,
        /// 26/1 and 4632/100 give 40 + 26/60 + 46.32/3600 = 40.4462 degrees. The length is not
        /// checked here, so code reading it must check there are three entries.
        /// </summary>
        private Rational[] latitude;
        /// <summary>
        /// The hemisphere sign lives only in this reference, with "N" or "S" for latitude, because
        /// the rationals themselves carry no sign. Keep it in step with Latitude when either one
        /// changes. The same pairing holds for Longitude ("E"/"W") and for the destination
        /// coordinates.
        /// </summary>
        private string latitudeRef;
        private Rational[] longitude;
        private string longitudeRef;
        private string mapDatum;
        private string measureMode;
        /// <summary>
        /// Held as raw bytes for the same reason as AreaInformation: the character-code header
        /// stays attached to the value.
        /// </summary>
        private byte[] processingMethod;
        private string satellites;
        private Rational speed;
        private string speedRef;
        private string status;
        /// <summary>
        /// EXIF stores this as three rationals, hour, minute and second, in UTC. The date is held
        /// apart in DateStamp, so a full moment needs both values.
        /// </summary>
        private Rational[] timestamp;
        private string track;
        private string trackRef;
        /// <summary>
        /// In EXIF this is a four-byte version tag. Its length is not checked here.
        /// </summary>
        private byte[] versionId;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Altitude
        /// </summary>
        public Rational Altitude
        {
            get
            {
                return this.altitude;
            }

            set
            {
                this.altitude = value;
            }
        }

        /// <summary>
        /// Gets or sets the Altitude reference
        /// </summary>
        public ExifGPSAltitudeRef AltitudeRef
        {
            get
            {
                return this.altitudeRef;
            }

            set
            {
                this.altitudeRef = value;
            }
        }

        public byte[] AreaInformation
        {
            get
            {
                return this.areaInformation;
            }

            set
            {
                this.areaInformation = value;
            }
        }

        /// <summary>
        /// GPS date stamp
        /// </summary>
        public string DateStamp
        {
            get
            {
                return this.dateStamp;
            }

            set
            {
                this.dateStamp = value;
            }
        }

        /// <summary>
        /// Gets or sets the destination bearing
        /// </summary>
        public Rational DestBearing
        {
            get
            {
                return this.destBearing;
            }

            set
            {
                this.destBearing = value;
            }
        }

        /// <summary>
        /// Gets or sets the destination bearing reference
        /// </summary>
        public string DestBearingRef
        {
            get
            {
                return this.destBearingRef;
            }

            set
            {
                this.destBearingRef = value;
            }
        }

        /// <summary>
        /// Gets or sets the destination distance
        /// </summary>
        public Rational DestDistance
        {
            get
            {
                return this.destDistance;
            }

            set
            {
                this.destDistance = value;
            }
        }

        /// <summary>
        /// Gets or sets the destination distance referece
        /// </summary>
        public string DestDistanceRef
        {
            get
            {
                return this.destDistanceRef;
            }

            set
            {
                this.destDistanceRef = value;
            }
        }

        /// <summary>
        /// Gets the destination latitude
        /// </summary>
        public Rational[] DestLatitude
        {
            get
            {
                return this.destLatitude;
            }

            set
            {
                this.destLatitude = value;
            }
        }

        /// <summary>
        /// Gets the destination latitude reference
        /// </summary>
        public string DestLatitudeRef
        {
            get
            {
                return this.destLatitudeRef;
            }

            set
            {
                this.destLatitudeRef = value;
            }
        }

        /// <summary>
        /// Gets the destination longitude
        /// </summary>
        public Rational[] DestLongitude
        {
            get
            {
                return this.destLongitude;
            }

            set
            {
                this.destLongitude = value;
            }
        }

        /// <summary>
        /// Gets the destination longitude reference
        /// </summary>
        public string DestLongitudeRef
        {
            get
            {
                return this.destLongitudeRef;
            }

            set
            {
                this.destLongitudeRef = value;
            }
        }

        /// <summary>
        /// Gets or sets the differential
        /// </summary>
        public ushort Differential
        {
            get
            {
                return this.differential;
            }

            set
            {
                this.differential = value;
            }
        }

        /// <summary>
        /// Gets or sets the data degress of precision
        /// </summary>
        public Rational DataDegreeOfPrecision
        {
            get
            {
                return this.dataDegreeOfPrecision;
            }

            set
            {
                this.dataDegreeOfPrecision = value;
            }
        }

        /// <summary>
        /// Gets or sets the image direction
        /// </summary>
        public Rational ImgDirection
        {
            get
            {
                return this.imgDirection;
            }

            set
            {
                this.imgDirection = value;
            }
        }

        /// <summary>
        /// Gets or sets the image direction reference
        /// </summary>
        public string ImgDirectionRef
        {
            get
            {
                return this.imgDirectionRef;
            }

            set
            {
                this.imgDirectionRef = value;
            }
        }

        /// <summary>
        /// Gets the latitude
        /// </summary>
        public Rational[] Latitude
        {
            get
            {
                return this.latitude;
            }

            // The array is stored by reference and the getter hands back that same instance, so a
            // caller who changes an element afterwards also changes this object's latitude. Clone
            // first if the values must stay fixed.
            set
            {
                this.latitude = value;
            }
        }

        /// <summary>
        /// Gets the latitude reference
        /// </summary>
        public string LatitudeRef
        {
            get
            {
                return this.latitudeRef;
            }

            set
            {
                this.latitudeRef = value;
            }
        }

        /// <summary>
        /// Gets the longitude
        /// </summary>
        public Rational[] Longitude
        {
            get
            {
                return this.longitude;
            }

            set
            {
                this.longitude = value;
            }
        }

        /// <summary>
        /// Gets the longitude reference
        /// </summary>
        public string LongitudeRef
        {
            get
            {
                return this.longitudeRef;
            }

            set
            {
                this.longitudeRef = value;
            }
        }

        /// <summary>
        /// Gets or sets the datum
        /// </summary>
        public string MapDatum
        {
            get
            {
                return this.mapDatum;
            }

            set
            {
                this.mapDatum = value;
            }
        }

        /// <summary>
        /// Gets or sets the measure mode
        /// </summary>
        public string MeasureMode
        {
            get
            {
                return this.measureMode;
            }

            set
            {
                this.measureMode = value;
            }
        }

        public byte[] ProcessingMethod
        {
            get
            {
                return this.processingMethod;
            }

            set
            {
                this.processingMethod = value;
            }
        }

        /// <summary>
        /// Gets or sets the satellites
        /// </summary>
        public string Satellites
        {
            get
            {
                return this.satellites;
            }

            set
            {
                this.satellites = value;
            }
        }

        /// <summary>
        /// Gets or sets the speed
        /// </summary>
        public Rational Speed
        {
            get
            {
                return this.speed;
            }

            set
            {
                this.speed = value;
            }
        }

        /// <summary>
        /// Gets or sets the speed reference
        /// </summary>
        public string SpeedRef
        {
            get
            {
                return this.speedRef;
            }

            set
            {
                this.speedRef = value;
            }
        }

        /// <summary>
        /// Gets or sets the status
        /// </summary>
        public string Status
        {
            get
            {
                return this.status;
            }

            set
            {
                this.status = value;
            }
        }

        /// <summary>
        /// GPS time (atomic clock)
        /// </summary>
        public Rational[] Timestamp
        {
            get
            {
                return this.timestamp;
            }

            set
            {
                this.timestamp = value;
            }
        }

        /// <summary>
        /// Gets or sets the track
        /// </summary>
        public string Track
        {
            get
            {
                return this.track;
            }

            set
            {
                this.track = value;
            }
        }

        /// <summary>
        /// Gets or sets the track reference
        /// </summary>
        public string TrackRef
        {
            get
            {
                return this.trackRef;
            }

            set
            {
                this.trackRef = value;
            }

        }

        /// <summary>
        /// Gets or sets the version ID
        /// </summary>
        public byte[] VersionID
        {
            get
            {
                return this.versionId;
            }

            set
            {
                this.versionId = value;
            }
        }

        #endregion
    }
}
