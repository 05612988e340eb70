namespace GalnoRas.Metadata.Formats.Video
{
    using System.IO;
    using Common;
    using Standards.Xmp;

    /// <summary>
    /// Represents root MOV (Quicktime-Movie) metadata package containing all other packages.
    /// </summary>
    public partial class MovRootPackage : RootMetadataPackage, IXmp
    {
        internal MovRootPackage(Stream data)
            : base(data)
        {
            // Both services work over the content stream the base package exposes.
            GetLocator().Register(new MovXmpEditor(GetContentStream()));
            GetLocator().Register(new MovFileReader(GetContentStream()));
            // This key must match the one the XmpPackage getter reads, or the getter looks up a
            // different entry.
            RegisterProperty(StringTable.GetTagName(-510282653), new Func<MetadataPackage>(CreateXmpPackage), false);
            // Likewise, this key must match the one the MovPackage getter reads.
            RegisterProperty(StringTable.GetTagName(-510354022), new Func<MetadataPackage>(CreateMovPackage), false);
        }

        /// <summary>
        /// Gets the package containing Mov specific properties.
        /// </summary>
        public MovPackage MovPackage => GetValue(StringTable.GetTagName(-510354022)).ToClass<MovPackage>();

        /// <summary>
        /// Gets the Xmp package.
        /// </summary>
        public XmpPacketWrapper XmpPackage => GetValue(StringTable.GetTagName(-510282653)).ToClass<XmpPacketWrapper>();

        internal override FileTypePackage SupportsWriting()
        {
            // Format is Mov; the extension comes from the file itself.
            return new FileTypePackage(FileFormat.Mov, StringTable.GetTagName(-510354080), GetFileExtension());
        }
    }
}
