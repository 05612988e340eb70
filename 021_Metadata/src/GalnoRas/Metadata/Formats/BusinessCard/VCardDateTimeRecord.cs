using System;

namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents timestamp or datetime field of the vCard which is typed as DateTime.
    /// </summary>
    public class VCardDateTimeRecord : VCardRecord, IValueHolder<DateTime>
    {
        /// <summary>
        /// The timestamp is kept as an attribute named after the type name, like the custom record.
        /// </summary>
        internal VCardDateTimeRecord(string typeName, DateTime value)
            : base(typeName)
        {
            SetValue(value);
        }

        /// <inheritdocs />
        public override VCardContentType ContentType
        {
            get { return VCardContentType.DateTime; }
        }

        /// <inheritdocs />
        public DateTime Value
        {
            // DateTime.MinValue is the fallback given to ToStruct, so a caller cannot tell it
            // apart from a stored minimum date.
            get { return Attribute(TypeName).ToStruct<DateTime>(DateTime.MinValue); }
        }

        private void SetValue(DateTime value)
        {
            Attribute(TypeName, value);
        }
    }
}
