namespace GalnoRas.Metadata.Standards.Exif.MakerNote
{
    /// <summary>
    /// Represents a Panasonic maker note.
    /// </summary>
    public class PanasonicMakerNotePackage : MakerNotePackage
    {
        /// <summary>
        /// Gets the lens type number.
        /// </summary>
        public string LensType => GetTagString(81);

        /// <summary>
        /// Gets the lens serial number.
        /// </summary>
        public string LensSerialNumber => GetTagString(82);

        /// <summary>
        /// Gets the accessory type number.
        /// </summary>
        public string AccessoryType => GetTagString(83);

        /// <summary>
        /// Gets the accessory serial number.
        /// </summary>
        public string AccessorySerialNumber => GetTagString(84);
    }
}
