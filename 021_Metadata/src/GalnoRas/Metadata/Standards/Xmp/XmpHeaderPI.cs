using System.Globalization;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents Xmp header PI tag.
    /// </summary>
    public sealed class XmpHeaderPI : IXmpType
    {
        private string guid;

        /// <summary>
        /// Only code inside this assembly can create a header.
        /// </summary>
        internal XmpHeaderPI(string guid)
        {
            Init(guid);
        }

        ///<summary>
        /// Gets the GUID for the packet.
        ///</summary>
        /// <remarks>[Optional] Note that this attribute, <c>xml:id</c>, has a prefix.</remarks>
        public string Guid
        {
            get { return this.guid; }
        }

        /// <summary>
        /// The guid is assigned only here, so it never changes after construction.
        /// </summary>
        private void Init(string guid)
        {
            this.guid = guid;
        }

        /// <inheritdoc/>
        public string GetXmpRepresentation()
        {
            // Built from fixed table strings only, with the invariant culture, so every instance
            // yields the same header text whatever its Guid.
            return string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510156489), StringTable.GetTagName(-510148069), StringTable.GetTagName(-510156458));
        }
    }
}
