using System;
using GalnoRas.Metadata.Xmp.Resources;

namespace GalnoRas.Metadata.Xmp.Types.Derived
{
    /// <summary>
    /// Describes the XMP GUID type.
    /// </summary>
    public sealed class XmpGuid : XmpTypeBase
    {
        private string moniker;
        private Guid value;

        /// <summary>
        /// Initializes new instance of <see cref="XmpGuid"/> class and sets specified value.
        /// </summary>
        /// <param name="value">GUID value which may be specified with or without identifier's moniker.</param>
        public XmpGuid(string value)
        {
            // An empty string is rejected like null, with ArgumentNullException.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(Messages.Value);
            }

            // One part means no moniker and two parts mean one "uuid:". A second "uuid:" gives
            // three or more parts, which are rejected.
            var items = value.Split(new[] { "uuid:" }, StringSplitOptions.None);
            if (items.Length > 2)
            {
                throw new ArgumentException(Messages.MonikerGuidWrongFormat, Messages.Value);
            }

            string guidStr = items.Length == 2 ? items[1] : items[0];
            // Any Guid parse failure is rethrown as ArgumentException, so callers see one
            // exception type for bad input.
            try
            {
                var guid = new Guid(guidStr);
                Value = guid;
            }
            catch (Exception)
            {
                throw new ArgumentException(Messages.GuidWrongFormat, Messages.Value);
            }

            // Prefix is the text before "uuid:". For "uuid:" at the very start it is an empty
            // string, not null. Only input without the moniker leaves it null, which selects the
            // plain form below.
            Prefix = items.Length == 2 ? items[0] : null;
        }

        /// <summary>
        /// Gets or sets the identifier's moniker.
        /// </summary>
        public string Prefix
        {
            get { return moniker; }
            set { moniker = value; }
        }

        /// <summary>
        /// Gets or set the XMP identifier's value.
        /// </summary>
        public Guid Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public override string GetXmpRepresentation()
        {
            // Value.ToString() uses the default "D" format: 32 lowercase hex digits separated by
            // hyphens.
            return Prefix != null
                    ? string.Format(Messages.MonikerGuidFormat, Prefix, Value)
                    : Value.ToString();
        }
    }
}
