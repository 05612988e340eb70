using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw
{
    /// <summary>
    /// Represents Raw Interoperability IFD Pointer metadata package.
    /// </summary>
    public sealed class InteroperabilityIFDPointerPackage : CustomPackage
    {
        /// <summary>
        /// Gets the Interoperability Index.
        /// </summary>
        /// <value>
        /// The Interoperability Index.
        /// </value>
        public string TagInteropIndex => GetValue("0x0001").ToString();

        /// <summary>
        /// The key "0x0001" is hex text, unlike the decimal tag-ID strings used by
        /// RawDictionaryBasePackage. The getter and setter must use the same literal.
        /// </summary>
        internal void SetTagInteropIndex(string value)
        {
            SetValue("0x0001", (object)value);
        }

        /// <summary>
        /// Gets the Interoperability Version
        /// </summary>
        /// <value>
        /// The Interoperability Version.
        /// </value>
        public byte[] TagInteropVersion => GetValue("0x0002").ToArray<byte>();

        /// <summary>
        /// The bytes are stored under "0x0002", the key TagInteropVersion reads.
        /// </summary>
        internal void SetTagInteropVersion(byte[] value)
        {
            SetValue("0x0002", (object)value);
        }
    }
}
