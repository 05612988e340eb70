namespace GalnoRas.Metadata.Standards.Signing
{
    using System;
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// A digital signature represents signature block.
    /// </summary>
    public class DigitalSignature : CustomPackage
    {
        /// <summary>
        /// Gets a string that contains any comments associated with the signature.
        /// </summary>
        public string Comments
        {
            // Read through ToClass<string>, as CertificateSubject is; CmsAttribute.Value uses
            // ToString instead.
            get { return GetValue(StringTable.GetTagName(-510287322)).ToClass<string>(); }
        }

        internal void SetComments(string value)
        {
            SetValue(StringTable.GetTagName(-510287322), (object)value);
        }

        /// <summary>
        /// Gets a value indicating whether the signature is valid.
        /// </summary>
        public virtual bool? IsValid
        {
            // Nullable, and ToStruct gets no default; the setter accepts null, so a signature
            // whose validity was never determined can be stored.
            get { return GetValue(StringTable.GetTagName(-510147802)).ToStruct<bool>(); }
        }

        /// <summary>
        /// Virtual along with its getter; a subclass overriding one should override the other so
        /// reads and writes reach the same value.
        /// </summary>
        internal virtual void SetIsValid(bool? value)
        {
            SetValue(StringTable.GetTagName(-510147802), (object)value);
        }

        /// <summary>
        /// Gets a System.DateTime containing the local time when this application or computer applied the digital signature.
        /// </summary>
        public virtual DateTime SignTime
        {
            // DateTime.MinValue is the default, so callers must tell it apart from a real signing
            // time.
            get { return GetValue(StringTable.GetTagName(-510147792)).ToStruct<DateTime>(DateTime.MinValue); }
        }

        /// <summary>
        /// Virtual pair with SignTime; an override that changes where the value lives must change
        /// both.
        /// </summary>
        internal virtual void SetSignTime(DateTime value)
        {
            SetValue(StringTable.GetTagName(-510147792), (object)value);
        }

        /// <summary>
        /// Gets a System.String containing the distinguished name of the certificate subject.
        /// </summary>
        public string CertificateSubject
        {
            get { return GetValue(StringTable.GetTagName(-510147839)).ToClass<string>(); }
        }

        internal void SetCertificateSubject(string value)
        {
            SetValue(StringTable.GetTagName(-510147839), (object)value);
        }

        /// <summary>
        /// Gets the binary representation of the certificate as an array of bytes.
        /// </summary>
        public byte[] CertificateRawData
        {
            get { return GetValue(StringTable.GetTagName(-510147816)).ToArray<byte>(); }
        }

        internal void SetCertificateRawData(byte[] value)
        {
            SetValue(StringTable.GetTagName(-510147816), (object)value);
        }
    }
}
