namespace GalnoRas.Metadata.Formats.Audio
{
    using System;
    using System.IO;
    using Common;
    using Exceptions;
    using Formats.Mpeg;
    using Standards.Xmp;
    using XmpPackage = Standards.Xmp.XmpPacketWrapper;
#line 1 "Formats/Audio/MP3RootPackage.cs"
    /// <summary>
    /// Root package for MP3 file type.
    /// </summary>
    public partial class MP3RootPackage : RootMetadataPackage, IXmp
    {
        /// <summary>
        /// Every handler reads the same content stream. The packages are built lazily through the
        /// delegates passed to RegisterProperty. The MPEG audio package is the only one registered
        /// with the flag set.
        /// </summary>
        internal MP3RootPackage(Stream stream)
            : base(stream)
        {
            // XMP is written through an adapter over this MP3 package rather than by a separate
            // XMP writer.
            this.GetLocator().RegisterWriter<XmpPackage>(new NoteMetadataWriter(new Id3XmpAdapter(this)));
            this.GetLocator().RegisterHandler((IAudioPackageHandler)new Lyrics3Handler(this.GetContentStream()));
            this.GetLocator().RegisterHandler((IId3TagHandler)new Id3V1Handler(this.GetContentStream()));
            this.GetLocator().RegisterHandler((IId3TagHandler)new Id3Reader(this.GetContentStream()));
            this.GetLocator().RegisterHandler((ApePackageSource)new ApeTagReader(this.GetContentStream()));
            this.RegisterProperty(MpegAudioPkgName, () => this.GetMpegAudioPackage(), true);
            this.RegisterProperty(ID3V1PkgName, () => this.GetID3V1(), false);
            this.RegisterProperty(ID3V2PkgName, () => this.GetID3V2(), false);
            this.RegisterProperty(Lyrics3V2PkgName, () => this.GetLyrics3V2(), false);
            this.RegisterProperty(ApeV2PkgName, () => this.GetApeV2(), false);
            this.RegisterProperty(XmpPackagePkgName, () => this.GetXmpPackage(), false);
        }

        /// <summary>
        /// Gets the Mpeg audio package.
        /// </summary>
        public MpegAudioPackage MpegAudioPackage => this.GetValue(MpegAudioPkgName).ToClass<MpegAudioPackage>();

        /// <summary>
        /// Gets the ID3V1 tag.
        /// </summary>
        public ID3V1Tag ID3V1
        {
            get { return this.GetValue(ID3V1PkgName).ToClass<ID3V1Tag>(); }
            private set { this.SetValue(ID3V1PkgName, (object)value); }
        }

        /// <summary>
        /// Gets the ID3V2 tag.
        /// </summary>
        public ID3V2Tag ID3V2
        {
            get { return this.GetValue(ID3V2PkgName).ToClass<ID3V2Tag>(); }
            private set { this.SetValue(ID3V2PkgName, (object)value); }
        }

        /// <summary>
        /// Gets the Lyrics3V2 tag.
        /// </summary>
        public LyricsTag Lyrics3V2
        {
            get { return this.GetValue(Lyrics3V2PkgName).ToClass<LyricsTag>(); }
            private set { this.SetValue(Lyrics3V2PkgName, (object)value); }
        }

        /// <summary>
        /// Gets the APEv2 tag.
        /// </summary>
        public ApePackage ApeV2 => this.GetValue(ApeV2PkgName).ToClass<ApePackage>();

        /// <summary>
        /// Gets the XMP package.
        /// </summary>
        public XmpPackage XmpPackage => this.GetValue(XmpPackagePkgName).ToClass<XmpPackage>();

        #region RootMetadataPackage

        /// <summary>
        /// Gets an instance of <see cref="FileTypePackage"/>.
        /// </summary>
        /// <returns>An instance of <see cref="FileTypePackage"/>.</returns>
        internal override FileTypePackage SupportsWriting()
        {
            return new FileTypePackage(FileFormat.Mp3, MediaType.MP3, this.GetFileExtension());
        }
        #endregion

        #region IMetadataRoot

        /// <summary>
        /// Sanitizes all metadata properties in all packages. Returns sum of sanitized properties.
        /// </summary>
        public override int Sanitize()
        {
            int result = 0;

            // Each removed tag adds one to the result, no matter how many fields it held. For
            // example, a file with ID3v1 and ID3v2 tags adds 2, plus whatever base.Sanitize
            // reports.
            if (this.Lyrics3V2 != null)
            {
                this.Lyrics3V2 = null;
                result++;
            }

            if (this.ID3V1 != null)
            {
                this.ID3V1 = null;
                result++;
            }

            if (this.ID3V2 != null)
            {
                this.ID3V2 = null;
                result++;
            }

            // APEv2 has no setter, so it is cleared through RemoveApeV2 instead of being set to
            // null.
            if (this.ApeV2 != null)
            {
                this.RemoveApeV2();
                result++;
            }

            return result + base.Sanitize();
        }
        #endregion

        #region hidden methods

        private MpegAudioPackage GetMpegAudioPackage()
        {
            MpegAudioPackage result;

            // Any failure while reading the MPEG audio data is rethrown as
            // GalnoRasMetadataException, with the original exception kept as the inner exception.
            try
            {
                var serializer = new Id3V2Reader(this.GetContentStream());
                var readMpegPacket = serializer.ReadMpegPackage();
                {
                    result = readMpegPacket;
                }
            }
            catch (Exception ex)
            {
                throw new GalnoRasMetadataException(MetadataPropagation.ExceptionMessageDeserializationData, ex);
            }

            return result;
        }
        #endregion
    }
}
