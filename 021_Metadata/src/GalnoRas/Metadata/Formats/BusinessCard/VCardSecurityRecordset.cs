namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Contains the security information which used when accessing a vCard.
    /// </summary>
    public partial class VCardSecurityRecordset : VCardRecordset
    {
        /// <summary>Gets value of value access classification  which specify that how the vCard object should be treated by applications that read and present vCards to users.</summary>
        /// <value>The access classification information.</value>
        public string AccessClassification
        {
            // Returns a single text value rather than an array.
            get { return this.GetTextValue(StringTable.GetTagName(-510280388)); }
        }

        /// <summary>Gets the public key record that is used for encrypting messages and verifying the digital signatures.</summary>
        /// <value>The public key record.</value>
        public VCardRecord[] PublicKeyRecords
        {
            // PublicKeyRecords and UriPublicKeys read the same key. The first gives whole records
            // and the second gives only their values.
            get { return GetRecordArray(StringTable.GetTagName(-510280440)); }
        }

        /// <value>An array of URIs of the public keys.</value>
        public string[] UriPublicKeys
        {
            get { return this.GetValues(StringTable.GetTagName(-510280440)); }
        }
    }
}
