/*
 * XmpGuid holds a GUID value kept by the XmpValueBase base. Value reads it back,
 * GetXmpRepresentation prints it, and Parse turns text into a Guid, reporting bad input through
 * the base class exception.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;

    /// <summary>
    /// Represents a GUID.
    /// </summary>
    public sealed class XmpGuid : XmpValueBase
    {
        /// <summary>
        /// Gets a guid value.
        /// </summary>
        public Guid Value
        {
            get { return base.ToStruct<Guid>(Guid.Empty); }
        }

        /// <inheritdoc/>
        public override string GetXmpRepresentation()
        {
            // Guid.ToString() with no format gives the hyphenated 8-4-4-4-12 form in lowercase
            // hex.
            return this.Value.ToString();
        }

        private static Guid Parse(string value)
        {
            Guid guid = default(Guid);
            ArgumentGuard.ThrowIfNullOrEmpty(value, StringTable.GetTagName(-510266934));

            // Input with more than one separator is rejected. With exactly one separator, only the
            // text after it is parsed; with none, the whole string is parsed.
            var attrs = value.Split(new string[] { StringTable.GetTagName(-510298941) }, StringSplitOptions.None);
            if (attrs.Length > 2)
                throw XmpValueBase.CreateException();

            var str = attrs.Length == 2 ? attrs[1] : attrs[0];
            try
            {
                guid = new Guid(str);
            }
            catch
            {
                // Any exception from the Guid constructor is replaced by the base class exception.
                throw XmpValueBase.CreateException();
            }

            return guid;
        }
    }
}
