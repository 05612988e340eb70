using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Riff;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents AVI root <see cref="T:GalnoRas.Metadata.Common.MetadataPackage"/> implementation.
    /// </summary>
    /// <seealso cref="T:GalnoRas.Metadata.Common.RootMetadataPackage" />
    /// <seealso cref="T:GalnoRas.Metadata.Standards.Xmp.IXmp" />
    public partial class AviRootPackage : RootMetadataPackage, IXmp
    {
        internal AviRootPackage(Stream stream) : base(stream)
        {
            // The casts pick which fln overload receives each object. Both wrap the same stream
            // the constructor received.
            GetLocator().fln((AviHeaderSource)new AviReader(stream));
            GetLocator().fln((IPackageHandler)new AviMetadataHandler(stream));
            // Each name here is the one its getter below reads, so the two must change together.
            // Only the RIFF info package is registered with true.
            RegisterProperty(StringTable.GetTagName(-510282653), LoadXmpPackage, false);
            RegisterProperty(StringTable.GetTagName(-510351132), LoadHeader, false);
            RegisterProperty(StringTable.GetTagName(-510281574), LoadRiffInfoPackage, true);
        }

        /// <summary>
        /// Gets the Xmp.
        /// </summary>
        /// <value>Return instance of <see cref="T:GalnoRas.Metadata.Standards.Xmp.XmpPackage" /> class.</value>
        public XmpPacketWrapper XmpPackage => GetValue(StringTable.GetTagName(-510282653)).ToClass<XmpPacketWrapper>();

        /// <summary>
        /// Gets AVI header
        /// </summary>
        public AviHeader Header => GetValue(StringTable.GetTagName(-510351132)).ToClass<AviHeader>();

        /// <summary>
        /// Gets the RIFF info package.
        /// </summary>
        /// <value>
        /// The RIFF info package.
        /// </value>
        public RiffInfoPackage RiffInfoPackage => GetValue(StringTable.GetTagName(-510281574)).ToClass<RiffInfoPackage>();

        internal override FileTypePackage SupportsWriting() => new FileTypePackage(FileFormat.Avi,
            StringTable.GetTagName(-510351116), GetFileExtension());

        /// <summary>
        /// Reads from GetContentStream(), not from the stream passed to the constructor.
        /// </summary>
        private RiffInfoPackage LoadRiffInfoPackage() => new RiffInfoReader2(GetContentStream()).cri();
    }
}
