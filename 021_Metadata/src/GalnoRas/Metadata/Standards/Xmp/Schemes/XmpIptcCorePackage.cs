namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents the properties of the IPTC Core XMP schema.
    /// </summary>
    public sealed class XmpIptcCorePackage : XmpPackage
    {
        /// <summary>
        /// Gets and sets the country code.
        /// </summary>
        /// <value>
        /// The ISO 3166 country code.
        /// </value>
        public string CountryCode
        {
            // The setters here call the virtual Set. This class does not override it, so every
            // value goes straight to the XmpPackage handling.
            get => GetArray(StringTable.GetTagName(-510152531));
            set => Set(StringTable.GetTagName(-510152531), value);
        }

        /// <summary>
        /// Gets and sets the intellectual genre.
        /// </summary>
        /// <value>
        /// The subject of a photograph. For example: "hurricane", "embezzlement".
        /// </value>
        public string IntellectualGenre
        {
            get => GetArray(StringTable.GetTagName(-510152466));
            set => Set(StringTable.GetTagName(-510152466), value);
        }

        /// <summary>
        /// Gets and sets the location.
        /// </summary>
        /// <value>
        /// The name of a location.
        /// </value>
        public string Location
        {
            get => GetArray(StringTable.GetTagName(-510152495));
            set => Set(StringTable.GetTagName(-510152495), value);
        }

        /// <summary>
        /// Sets the event scenes.
        /// </summary>
        /// <value>
        /// The event scenes. 5-digit controlled vocabulary code. Code covers generic scene types such as "02400" = motor race car, and specific scene types, such as "09010:monster truck".
        /// </value>
        public string[] Scenes
        {
            // Write-only. The codes are stored as an unordered array; SubjectCodes below uses the
            // same array type.
            set => SetStringArray(StringTable.GetTagName(-510152623), value, XmpArrayType.Unordered);
        }

        /// <summary>
        /// Sets the subject codes.
        /// </summary>
        /// <value>
        /// The subject codes.
        /// </value>
        public string[] SubjectCodes
        {
            set => SetStringArray(StringTable.GetTagName(-510152435), value, XmpArrayType.Unordered);
        }
    }
}
