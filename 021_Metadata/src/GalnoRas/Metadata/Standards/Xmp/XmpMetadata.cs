namespace GalnoRas.Metadata.Standards.Xmp
{
    using GalnoRas.Metadata.Xmp;

    /// <summary>
    /// XMP metadata type.
    /// </summary>
    public sealed class XmpMetadata : Metadata
    {
        /// <summary>
        /// XMP packet.
        /// </summary>
        private XmpPacketWrapper xmpPacket;

        /// <summary>
        /// Gets or sets XMP packet.
        /// </summary>
        public XmpPacketWrapper XmpPacket
        {
            get { return this.xmpPacket; }
            // No check is made here, so null is stored as given.
            set { this.xmpPacket = value; }
        }
    }
}
