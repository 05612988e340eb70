namespace GalnoRas.Metadata.Standards.Pkcs
{
    using System;
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// A certificate represents a certificate associated with an encrypted message.
    /// </summary>
    public class CmsCertificate : CustomPackage
    {
        /// <summary>
        /// Gets a DateTime object that represents the date on which the certificate validity period ends.
        /// </summary>
        public DateTime NotAfter
        {
            // DateTime.MinValue is the default handed to ToStruct, so treat it as an end date that
            // was not read rather than a real one.
            get { return GetValue(StringTable.GetTagName(-510361834)).ToStruct<DateTime>(DateTime.MinValue); }
        }

        internal void SetNotAfter(DateTime value)
        {
            SetValue(StringTable.GetTagName(-510361834), (object)value);
        }

        /// <summary>
        /// Gets a DateTime object that represents the date on which the certificate validity period begins.
        /// </summary>
        public DateTime NotBefore
        {
            // Passes the same MinValue default as NotAfter, so a certificate showing MinValue in
            // both has no usable validity period.
            get { return GetValue(StringTable.GetTagName(-510361881)).ToStruct<DateTime>(DateTime.MinValue); }
        }

        internal void SetNotBefore(DateTime value)
        {
            SetValue(StringTable.GetTagName(-510361881), (object)value);
        }

        /// <summary>
        /// Gets the binary representation of the certificate as an array of bytes.
        /// </summary>
        public byte[] RawData
        {
            get { return GetValue(StringTable.GetTagName(-510361866)).ToArray<byte>(); }
        }

        /// <summary>
        /// The setter must use the RawData getter's tag number, or the bytes are stored under one
        /// key and read from another.
        /// </summary>
        internal void SetRawData(byte[] value)
        {
            SetValue(StringTable.GetTagName(-510361866), (object)value);
        }
    }
}
