using System;
using System.Diagnostics;

namespace GalnoRas.Metadata.Standards.Exif
{
    /// <summary>
    /// Partial EXIF metadata.
    /// </summary>
    public abstract class ExifInfo
    {
        /// <summary>
        /// Hidden from the debugger's variable view. It can still be inspected through GPSData.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly GpsInfo _gpsInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExifInfo"/> class.
        /// </summary>
        internal ExifInfo()
        {
            // An empty GpsInfo is created here so GPSData is never null. The other constructor
            // enforces the same by throwing on null.
            _gpsInfo = new GpsInfo();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExifInfo" /> class.
        /// </summary>
        /// <param name="gpsInfo">The GPS info.</param>
        /// <exception cref="System.ArgumentNullException">GPS info is null</exception>
        internal ExifInfo(GpsInfo gpsInfo)
        {
            if (gpsInfo == null)
            {
                throw new ArgumentNullException("GPS info is null");
            }

            _gpsInfo = gpsInfo;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public GpsInfo GPSData
        {
            get { return _gpsInfo; }
        }

        private string _ownerName;
        /// <summary>
        /// Owner name of the camera.
        /// </summary>
        public string CameraOwnerName
        {
            get { return _ownerName;  }
            set { _ownerName = value; }
        }

        private string _bodySerialNumber;
        /// <summary>
        /// Serial number of the camera.
        /// </summary>
        public string BodySerialNumber
        {
            get { return _bodySerialNumber; }
            set { _bodySerialNumber = value; }
        }

        private byte[] _cfaPattern;
        /// <summary>
        /// Colour Filter Array. Gets or sets the color filter array pattern.
        /// </summary>
        public byte[] CFAPattern
        {
            // Returns and stores the array itself, not a copy. Changes made through either
            // reference are shared.
            get { return _cfaPattern; }
            set { _cfaPattern = value; }
        }
    }
}
