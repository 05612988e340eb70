namespace GalnoRas.Metadata.Standards.Exif.MakerNote
{
    /// <summary>
    /// Represents a Sony maker note.
    /// </summary>
    public sealed class SonyMakerNotePackage : MakerNotePackage
    {
        /// <summary>
        /// Gets the maker note header.
        /// </summary>
        public string Header
        {
            // Must use the same key as SetHeader, or a header that was set won't read back.
            get { return GetValue(StringTable.GetTagName(-510363258)).ToClass<string>(); }
        }

        /// <summary>
        /// Internal, so Header stays read-only outside the library.
        /// </summary>
        internal void SetHeader(string header)
        {
            SetValue(StringTable.GetTagName(-510363258), (object)header);
        }

        /// <summary>
        /// Gets the creative style.
        /// </summary>
        public string CreativeStyle => GetTagString(45088);
    }
}
