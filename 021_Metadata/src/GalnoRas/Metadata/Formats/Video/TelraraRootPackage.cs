using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    ///     Represents WMV/WMA/TELRARA format file.
    /// </summary>
    public class TelraraRootPackage : RootMetadataPackage, IXmp
    {
        internal TelraraRootPackage(Stream stream)
            : base(stream)
        {
            GetLocator().Add(new TelraraMetadataHandler(stream));

            // The keys registered here must match the keys read by the XmpPackage and TelraraPackage
            // getters.
            RegisterProperty(StringTable.GetTagName(-510282653), GetXmpPackage, false);
            RegisterProperty(StringTable.GetTagName(-510350836), GetTelraraPackage, true);
        }

        internal override FileTypePackage SupportsWriting()
        {
            return new FileTypePackage(FileFormat.Telrara, StringTable.GetTagName(-510350822), GetFileExtension());
        }

        /// <summary>
        ///     Gets TELRARA metadata package.
        /// </summary>
        /// <value>The TELRARA metadata package.</value>
        public TelraraPackage TelraraPackage
        {
            get { return GetValue(StringTable.GetTagName(-510350836)).ToClass<TelraraPackage>(); }
        }

        /// <summary>
        ///     Gets XMP metadata package.
        /// </summary>
        /// <value>The XMP metadata package.</value>
        public XmpPacketWrapper XmpPackage
        {
            get { return GetValue(StringTable.GetTagName(-510282653)).ToClass<XmpPacketWrapper>(); }
        }

        private TelraraPackage GetTelraraPackage()
        {
            // Each call builds a new handler over the content stream rather than reusing the
            // handler added to the locator in the constructor.
            TelraraMetadataHandler handler = new TelraraMetadataHandler(GetContentStream());
            return handler.GetTelraraPackage();
        }
    }
}
