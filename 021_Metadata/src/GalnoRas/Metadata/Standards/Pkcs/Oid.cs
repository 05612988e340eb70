namespace GalnoRas.Metadata.Standards.Pkcs
{
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// This class represents an object identifier (OID) for an extension.
    /// </summary>
    public sealed class Oid : CustomPackage
    {
        /// <summary>
        /// Sealed and built only inside the library; Value and FriendlyName are both written at
        /// construction, even when null.
        /// </summary>
        internal Oid(string value, string friendlyName)
            : base(MetadataType.DigitalSignature)
        {
            SetValue(value);
            SetFriendlyName(friendlyName);
        }

        /// <summary>
        /// Gets the object identifier (OID) value.
        /// </summary>
        public string Value
        {
            // Uses a tag number different from CmsAttribute.Value, so an attribute's text and its
            // Oid value stay under separate keys.
            get { return GetValue(StringTable.GetTagName(-510265116)).ToString(); }
        }

        internal void SetValue(string value)
        {
            SetValue(StringTable.GetTagName(-510265116), (object)value);
        }

        /// <summary>
        /// Gets the friendly name of the object identifier (OID) value.
        /// </summary>
        public string FriendlyName
        {
            get { return GetValue(StringTable.GetTagName(-510362055)).ToString(); }
        }

        internal void SetFriendlyName(string value)
        {
            SetValue(StringTable.GetTagName(-510362055), (object)value);
        }
    }
}
