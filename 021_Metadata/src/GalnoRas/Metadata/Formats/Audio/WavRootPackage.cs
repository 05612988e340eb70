namespace GalnoRas.Metadata.Formats.Audio
{
    using System.IO;
    using Common;
    using Formats.Riff;
    using Standards.Xmp;
    using XmpPackage = Standards.Xmp.XmpPacketWrapper;
#line 1 "Formats/Audio/WavRootPackage.cs"
    /// <summary>
    /// Root package for WAV file type.
    /// </summary>
    public partial class WavRootPackage : RootMetadataPackage, IXmp
    {
        internal WavRootPackage(Stream stream)
            : base(stream)
        {
            // The RIFF INFO reader, the WAV loader and the RIFF parser below all read the same
            // content stream.
            this.GetLocator().RegisterHandler((IPackageHandler)new RiffInfoReader(this.GetContentStream()));

            // Packages are built lazily by these delegates. The WAV format package and the RIFF
            // info package are registered with the flag set, XMP without it.
            this.RegisterProperty(WavPkgName, () => this.GetWav(), true);
            this.RegisterProperty(XmpPackagePkgName, () => this.GetXmpPackage(), false);
            this.RegisterProperty(RiffInfoPackageName, () => this.GetRiffInfo(), true);
        }

        /// <summary>
        /// Gets the XMP package.
        /// </summary>
        public XmpPackage XmpPackage => this.GetValue(XmpPackagePkgName).ToClass<XmpPackage>();

        /// <summary>
        /// Gets the Wave package.
        /// </summary>
        public WavPackage WavPackage => this.GetValue(WavPkgName).ToClass<WavPackage>();

        /// <summary>
        /// Gets the RIFF metadata package.
        /// </summary>
        public RiffInfoPackage RiffInfoPackage => this.GetValue(RiffInfoPackageName).ToClass<RiffInfoPackage>();

        #region RootMetadataPackage

        /// <summary>
        /// Gets an instance of <see cref="FileTypePackage"/>.
        /// </summary>
        /// <returns>An instance of <see cref="FileTypePackage"/>.</returns>
        internal override FileTypePackage SupportsWriting()
        {
            return new FileTypePackage(FileFormat.Wav, MediaType.WAV, this.GetFileExtension());
        }
        #endregion

        #region hidden methods

        /// <summary>
        /// A new loader over the shared content stream is created on every call. How often that
        /// happens depends on the lazy registration above.
        /// </summary>
        private WavPackage GetWav()
        {
            var serializer = new WavLoader(this.GetContentStream());
            return serializer.Load();
        }

        private RiffInfoPackage GetRiffInfo()
        {
            var result = new RiffInfoParser(this.GetContentStream()).Deserialize();
            return result;
        }
        #endregion
    }
}
