namespace GalnoRas.Metadata.Standards.Pkcs
{
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// This class contains the actual encrypted content, defines the type of content, and optionally divides the encrypted content into blocks.
    /// </summary>
    public class CmsEncapsulatedContent : CustomPackage
    {
        /// <summary>
        /// Gets an Oid object that represents an object identifier (OID), which identifies the content type of the encrypted message.
        /// </summary>
        public Oid ContentType
        {
            // The content type OID tells how ContentRawData should be interpreted, so set it
            // together with the content bytes.
            get { return GetValue(StringTable.GetTagName(-510291452)).ToClass<Oid>(); }
        }

        internal void SetContentType(Oid value)
        {
            SetValue(StringTable.GetTagName(-510291452), (object)value);
        }

        /// <summary>
        /// The property contains the encoded block of decrypted content as an array of bytes.
        /// </summary>
        public byte[] ContentRawData
        {
            // This tag number is the same one CmsCertificate.RawData uses, so a change to that
            // string table entry affects both.
            get { return GetValue(StringTable.GetTagName(-510361866)).ToArray<byte>(); }
        }

        internal void SetContentRawData(byte[] value)
        {
            SetValue(StringTable.GetTagName(-510361866), (object)value);
        }
    }
}
