using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Exif.MakerNote
{
    /// <summary>
    /// Represents a container for metadata collection related to Canon Maker Note Camera Settings.
    /// </summary>
    public sealed class CanonCameraSettingsPackage : CustomPackage
    {
        /// <summary>
        /// Macro mode
        /// </summary>
        public short MacroMode
        {
            // Each accessor below is read-only. A setting that is absent reads as 0, which is also
            // a valid code for several fields (flash Off, One-Shot focus, exposure Easy shooting).
            // So a missing value cannot be told apart from a stored 0.
            get { return (short)GetValue(CanonSettingId.MacroMode); }
        }

        /// <summary>
        /// Self timer
        /// </summary>
        public short SelfTimer
        {
            get { return (short)GetValue(CanonSettingId.SelfTimer); }
        }

        /// <summary>
        /// Quality
        /// </summary>
        public short Quality
        {
            get { return (short)GetValue(CanonSettingId.Quality); }
        }

        /// <summary>
        /// Gets the flash mode.
        /// </summary>
        /// <value>Off = 0x0, Auto = 0x1, On = 0x2, Red-eye reduction = 0x3, Slow-sync = 0x4, Auto + red-eye reduction = 0x5, On + red-eye reduction = 0x6, external flash = 0x16.</value>
        public short CanonFlashMode
        {
            get { return (short)GetValue(CanonSettingId.FlashMode); }
        }

        /// <summary>
        /// Gets the continuous drive mode.
        /// </summary>
        /// <value>Single = 0x0, Continuous = 0x1, Movie = 0x2, Continuous, speed priority = 0x3, Continuous, shutter pri-ority = 0x5.</value>
        /// <remarks>when image is taken in Continuous, speed priority mode, factor 1.5x focal length in Exif info is changed to 2x.</remarks>
        public short ContinuousDrive
        {
            get { return (short)GetValue(CanonSettingId.ContinuousDrive); }
        }

        /// <summary>
        /// Gets the shooting focus mode.
        /// </summary>
        /// <value>One-Shot = 0x0, AIServo = 0x1, AIFocus = 0x2, Manual = 0x3, Single = 0x4, Continuous = 0x5, Manual focus = 0x6.For his field, one-push equals 0 and manual equals 3.</value>
        public short FocusMode
        {
            get { return (short)GetValue(CanonSettingId.FocusMode); }
        }

        /// <summary>
        /// Gets the record mode.
        /// </summary>
        /// <value>JPEGcase: Large/Normal/Medium/Small = 1/2/3/4, RAWcase: RAW = 0x5.</value>
        public short RecordMode
        {
            get { return (short)GetValue(CanonSettingId.RecordMode); }
        }

        /// <summary>
        /// Image size
        /// </summary>
        public short CanonImageSize
        {
            get { return (short)GetValue(CanonSettingId.ImageSize); }
        }

        /// <summary>
        /// Is easy shooting mode
        /// </summary>
        public short EasyMode
        {
            get { return (short)GetValue(CanonSettingId.EasyMode); }
        }

        /// <summary>
        /// Digital zoom
        /// </summary>
        public short DigitalZoom
        {
            get { return (short)GetValue(CanonSettingId.DigitalZoom); }
        }

        /// <summary>
        /// Contrast
        /// </summary>
        public short Contrast
        {
            get { return (short)GetValue(CanonSettingId.Contrast); }
        }

        /// <summary>
        /// Saturation
        /// </summary>
        public short Saturation
        {
            get { return (short)GetValue(CanonSettingId.Saturation); }
        }

        /// <summary>
        /// Sharpness
        /// </summary>
        public short Sharpness
        {
            get { return (short)GetValue(CanonSettingId.Sharpness); }
        }

        /// <summary>
        /// Camera ISO
        /// </summary>
        public short CameraIso
        {
            get { return (short)GetValue(CanonSettingId.CameraIso); }
        }

        /// <summary>
        /// Metering mode 
        /// </summary>
        /// <value>Default = 0x3, Spot = 0x4, Average = 0x5, Evaluative = 0x6, Partial = 0x7, Center-weighted = 0x8.</value>
        public short MeteringMode
        {
            get { return (short)GetValue(CanonSettingId.MeteringMode); }
        }

        /// <summary>
        /// Focus range
        /// </summary>
        public short FocusRange
        {
            get { return (short)GetValue(CanonSettingId.FocusRange); }
        }

        /// <summary>
        /// Auto focus point 
        /// </summary>
        /// <value>Single point AF: Auto = 0x0, Center = 0x1, Right = 0x2, Left = 0x3, Extended AF: Auto = 0x0, Center = 0x1, Right 1 = 0x2, Left 1 = 0x3, Right 2 = 0x4, Left 2 = 0x5.</value>
        public short AFPoint
        {
            get { return (short)GetValue(CanonSettingId.AFPoint); }
        }

        /// <summary>
        /// Exposure mode
        /// </summary>
        /// <value>Easy shooting = 0x0, Program = 0x1, Tv-priority = 0x2, Av-priority = 0x3, Manual = 0x4, A-DEP = 0x5.</value>
        public short CanonExposureMode
        {
            get { return (short)GetValue(CanonSettingId.ExposureMode); }
        }

        /// <summary>
        /// Lens type 
        /// </summary>
        /// <value>Data processed only when lens number is 1, EF 50mm f/1.8 and EF 35-80mm f/4-5.6 lenses are collected.</value>
        public ushort LensType
        {
            // LensType and the focal lengths are ushort, so values 32768 to 65535 stay positive.
            // The short fields would show the same bits as negatives.
            get { return (ushort)GetValue(CanonSettingId.LensType); }
        }

        /// <summary>
        /// Max focal length in mm
        /// </summary>
        public ushort MaxFocalLength
        {
            get { return (ushort)GetValue(CanonSettingId.MaxFocalLength); }
        }

        /// <summary>
        /// Min focal length in mm
        /// </summary>
        public ushort MinFocalLength
        {
            get { return (ushort)GetValue(CanonSettingId.MinFocalLength); }
        }

        /// <summary>
        /// Image stabilization
        /// </summary>
        /// <value>Off = 0x0, On = 0x1, Shoot Only = 0x2, Panning = 0x3.</value>
        public short ImageStabilization
        {
            get { return (short)GetValue(CanonSettingId.ImageStabilization); }
        }

        // --- Ancillary methods.

        private int GetValue(CanonSettingId tagId)
        {
            // Settings are keyed by the decimal text of the enum value. An id whose value is 16 is
            // looked up under the key "16".
            int key = (int)tagId;
            // Falls back to 0 when no value is found. The int is then narrowed by an unchecked
            // cast in each property. For example, 40000 becomes -25536 as short but stays 40000 as
            // ushort, and 65535 as short is -1.
            return GetValue(key.ToString()).ToStruct<int>(0);
        }
    }
}
