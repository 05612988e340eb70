namespace GalnoRas.Metadata.Standards.Exif.MakerNote
{
    /// <summary>
    /// Represents a Nikon maker note.
    /// </summary>
    public sealed class NikonMakerNotePackage : MakerNotePackage
    {
        /// <summary>
        /// Gets a color mode.
        /// </summary>
        public string ColorMode => GetTagString(3);

        /// <summary>
        /// Gets an image quality.
        /// </summary>
        public string Quality => GetTagString(4);

        /// <summary>
        /// Gets a white balance.
        /// </summary>
        public string WhiteBalance => GetTagString(5);

        /// <summary>
        /// Gets an image sharpness.
        /// </summary>
        public string Sharpness => GetTagString(6);

        /// <summary>
        /// Gets a focus mode.
        /// </summary>
        public string FocusMode => GetTagString(7);

        /// <summary>
        /// Gets a flash setting.
        /// </summary>
        public string FlashSetting => GetTagString(8);

        /// <summary>
        /// Gets a flash type.
        /// </summary>
        public string FlashType => GetTagString(9);
    }
}
