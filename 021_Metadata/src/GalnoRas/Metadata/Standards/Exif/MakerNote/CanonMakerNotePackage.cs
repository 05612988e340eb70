using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;

namespace GalnoRas.Metadata.Standards.Exif.MakerNote
{
    /// <summary>
    /// Represents a container for metadata collection related to Canon Maker Note Information.
    /// </summary>
    public sealed class CanonMakerNotePackage : MakerNotePackage
    {
        /// <summary>
        /// The raw maker-note tags go to the base dictionary. The camera settings are stored
        /// separately as a field value, and this constructor does not check them for null.
        /// </summary>
        internal CanonMakerNotePackage(TiffTag[] tags, CanonCameraSettingsPackage cameraSettingsPackage)
            : base(tags)
        {
            // Stored in the same value store as the tags, under the camera-settings field name.
            SetCameraSettings(cameraSettingsPackage);
        }

        /// <summary>
        /// Gets the key maker note camera settings metadata.
        /// </summary>
        /// <value>The key maker note camera settings metadata.</value>
        public CanonCameraSettingsPackage CameraSettings
        {
            get { return GetValue(Constants.CameraSettingsFieldName).ToClass<CanonCameraSettingsPackage>(); }
        }

        internal void SetCameraSettings(CanonCameraSettingsPackage cameraSettingsPackage)
        {
            SetValue(Constants.CameraSettingsFieldName, (object)cameraSettingsPackage);
        }

        /// <summary>
        /// Image type. Displayed in the form “camera model name”
        /// </summary>
        public string CanonImageType
        {
            // 6, 7 and 9 are maker-note tag numbers. They are looked up through the TIFF tag id
            // type but are not TIFF tags.
            get { return GetTagString(6); }
        }

        /// <summary>
        /// Firmware version. Displayed in the form “Firmware Version 1.0.7”
        /// </summary>
        public string CanonFirmwareVersion
        {
            get { return GetTagString(7); }
        }

        /// <summary>
        /// Owner name. 32-byte string.
        /// </summary>
        public string OwnerName
        {
            get { return GetTagString(9); }
        }

        // --- Base methods.

        internal override MetadataProperty GetProperty(string name, PropertyValue value)
        {
            // The camera-settings entry is not a tag, so its property is built without a
            // descriptor, unlike the EXIF sub-blocks.
            if (name == Constants.CameraSettingsFieldName)
                return new MetadataProperty(name, value);

            return base.GetProperty(name, value);
        }
    }
}
