/*
 * Builds the FLV root package over a stream and exposes its XMP packet and FLV header through
 * keyed properties. The constructor first gives the locator a handler built on the content stream,
 * then registers a loader method under each property key. The public getters read values back by
 * those same keys, so each key must match between its RegisterProperty call and its getter.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents FLV root <see cref="T:GalnoRas.Metadata.Common.MetadataPackage" /> implementation.
    /// </summary>
    /// <seealso cref="T:GalnoRas.Metadata.Common.RootMetadataPackage" />
    /// <seealso cref="T:GalnoRas.Metadata.Standards.Xmp.IXmp" />
    public partial class FlvRootPackage : RootMetadataPackage, IXmp
    {
        internal FlvRootPackage(Stream stream) : base(stream)
        {
            // The handler reads the content stream from GetContentStream rather than the raw
            // stream argument.
            GetLocator().fln((IPackageHandler)new XmpPacketStore2(GetContentStream()));
            RegisterProperty(StringTable.GetTagName(-510282653), LoadXmpPackage, false);
            RegisterProperty(StringTable.GetTagName(-510351306), LoadFlvHeader, true);
        }

        internal override FileTypePackage SupportsWriting() => new FileTypePackage(FileFormat.Flv,
            StringTable.GetTagName(-510351354), GetFileExtension());

        /// <summary>
        /// Gets the Xmp.
        /// </summary>
        /// <value>Return instance of <see cref="T:GalnoRas.Metadata.Standards.Xmp.XmpPackage" /> class.</value>
        public XmpPacketWrapper XmpPackage => GetValue(StringTable.GetTagName(-510282653)).ToClass<XmpPacketWrapper>();

        /// <summary>
        /// Gets FLV header
        /// </summary>
        public FlvHeader Header => GetValue(StringTable.GetTagName(-510351306)).ToClass<FlvHeader>();

        /// <summary>
        /// Creates a new DataEncoder over the content stream on each call and returns whatever its
        /// decode call yields.
        /// </summary>
        private FlvHeader LoadFlvHeader()
        {
            var decoder = new DataEncoder(GetContentStream());
            var flvHeader = decoder.edj();
            return flvHeader;
        }

    }
}
