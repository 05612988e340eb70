namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents x-prefixed personal custom field of the vCard which is typed as string.
    /// </summary>
    public class VCardCustomRecord : VCardRecord, IValueHolder<string>
    {
        /// <summary>
        /// The value is stored as an attribute keyed by this record's own type name.
        /// </summary>
        internal VCardCustomRecord(string typeName, string value)
            : base(typeName)
        {
            SetValue(value);
        }

        /// <inheritdocs />
        public override VCardContentType ContentType
        {
            get { return VCardContentType.Custom; }
        }

        /// <inheritdocs />
        public string Value
        {
            // Value reads the attribute back under that same key, so the two must match.
            get { return Attribute(TypeName).ToClass<string>(); }
        }

        private void SetValue(string value)
        {
            Attribute(TypeName, value);
        }
    }
}
