using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    ///     Represents WMV/WMA/ASF format file.
    /// </summary>
    public class AsfRootPackage : RootMetadataPackage, IXmp
    {
        internal AsfRootPackage(Stream stream)
            : base(stream)
        {
            GetLocator().Add(new AsfMetadataHandler(stream));

            // The keys registered here must match the keys read by the XmpPackage and AsfPackage
            // getters.
            RegisterProperty(StringTable.GetTagName(-510282653), GetXmpPackage, false);
            RegisterProperty(StringTable.GetTagName(-510350836), GetAsfPackage, true);
        }

        internal override FileTypePackage SupportsWriting()
        {
            return new FileTypePackage(FileFormat.Asf, StringTable.GetTagName(-510350822), GetFileExtension());
        }

        /// <summary>
        ///     Gets ASF metadata package.
        /// </summary>
        /// <value>The ASF metadata package.</value>
        public AsfPackage AsfPackage
        {
            get { return GetValue(StringTable.GetTagName(-510350836)).ToClass<AsfPackage>(); }
        }

        /// <summary>
        ///     Gets XMP metadata package.
        /// </summary>
        /// <value>The XMP metadata package.</value>
        public XmpPacketWrapper XmpPackage
        {
            get { return GetValue(StringTable.GetTagName(-510282653)).ToClass<XmpPacketWrapper>(); }
        }

        private AsfPackage GetAsfPackage()
        {
            // Each call builds a new handler over the content stream rather than reusing the
            // handler added to the locator in the constructor.
            AsfMetadataHandler handler = new AsfMetadataHandler(GetContentStream());
            return handler.GetAsfPackage();
        }
    }
}
