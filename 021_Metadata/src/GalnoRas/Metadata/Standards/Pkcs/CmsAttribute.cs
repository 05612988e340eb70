namespace GalnoRas.Metadata.Standards.Pkcs
{
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// Represents an attribute of a signed message.
    /// </summary>
    public class CmsAttribute : CustomPackage
    {
        /// <summary>
        /// Gets a Oid object that represents an object identifier.
        /// </summary>
        public Oid Oid
        {
            // The Oid getter and SetOid must pass the same tag number, or a stored Oid is never
            // read back.
            get { return GetValue(StringTable.GetTagName(-510361848)).ToClass<Oid>(); }
        }

        internal void SetOid(Oid value)
        {
            SetValue(StringTable.GetTagName(-510361848), (object)value);
        }

        /// <summary>
        /// Gets the value of this attribute.
        /// </summary>
        public string Value
        {
            get { return GetValue(StringTable.GetTagName(-510275974)).ToString(); }
        }

        /// <summary>
        /// Internal, so only the library fills in attributes and public callers see them read-only.
        /// </summary>
        internal void SetValue(string value)
        {
            SetValue(StringTable.GetTagName(-510275974), (object)value);
        }
    }
}
