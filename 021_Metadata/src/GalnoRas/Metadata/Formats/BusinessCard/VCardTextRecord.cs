namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents a vCard record with text value.
    /// </summary>
    public partial class VCardTextRecord : VCardRecord, IValueHolder<string>
    {
        /// <summary>
        /// The base constructor sets TypeName first, and the value is then stored under that name,
        /// so this order is required.
        /// </summary>
        internal VCardTextRecord(string name, string value)
            : base(name)
        {
            this.SetValue(value);
        }

        /// <summary>The content type of the value.</summary>
        public override VCardContentType ContentType
        {
            get { return VCardContentType.Text; }
        }

        /// <summary>Gets the value.</summary>
        public string Value
        {
            get { return GetValue(TypeName).ToClass<string>(); }
        }

        private void SetValue(string value)
        {
            SetValue(TypeName, (object)value);
        }

        /// <summary>Gets value indicating whether the value is QUOTED-PRINTABLE encoded.</summary>
        public bool IsQuotedPrintable
        {
            // The encoding parameter is compared with a fixed name, ignoring case.
            get { return StringHelpers.EqualsIgnoreCase(EncodingParameter, StringTable.GetTagName(-510287211)); }
        }

        /// <summary>Returns the unencoded value.</summary>
        /// <param name="codePageName">The code page name, for example, 'windows-1252'.</param>
        /// <returns>The unencoded value.</returns>
        /// <example>If the property value is 'Bobby =D0=B4e Bobb' then result value is 'Bobby де Bobb' for 'windows-1251' code page name.</example>
        public string GetReadabilityValue(string codePageName)
        {
            // Values that are not quoted-printable are returned as stored, and codePageName is not
            // used.
            if (!IsQuotedPrintable)
            {
                return this.Value;
            }

            return StringHelpers.DecodeEscapedText(this.Value, codePageName);
        }
    }
}
