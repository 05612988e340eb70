namespace GalnoRas.Metadata.Formats.BusinessCard
{
    using System.Linq;
    using Common;
    using Exceptions;
#line 1 "Formats/BusinessCard/VCardBinaryRecord.cs"
    /// <summary>
    /// The binary record.
    /// </summary>
    public class VCardBinaryRecord : VCardRecord, IValueHolder<byte[]>
    {
        /// <summary>
        /// The bytes are stored under the record's type name, and Value reads them back with that
        /// same key through ToArray.
        /// </summary>
        internal VCardBinaryRecord(string type, byte[] value)
            : base(type)
        {
            this.SetValue(value);
        }

        /// <summary>
        /// Gets the content type.
        /// </summary>
        public override VCardContentType ContentType => VCardContentType.Binary;

        /// <summary>
        /// Gets the byte array value.
        /// </summary>
        public byte[] Value => this.GetValue(this.TypeName).ToArray<byte>();

        private void SetValue(byte[] value)
        {
            this.SetValue(this.TypeName, (object)value);
        }
    }
}
