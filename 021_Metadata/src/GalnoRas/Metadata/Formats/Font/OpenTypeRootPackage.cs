/*
 * Exposes the font metadata and the optional digital signature of an OpenType or TrueType stream.
 * The constructor wraps the content stream in one FontSignatureReader. It registers
 * GetOpenTypePackage and GetDigitalSignaturePackage as the getters behind the two package
 * properties, which the public properties read through GetValue. Both getters call EnsureFontsRead
 * before asking the reader for fonts or signatures. GetFileTypeInfo reads the first font through
 * OpenTypePackage to name the format that SupportsWriting reports.
 */
namespace GalnoRas.Metadata.Formats.Font
{
    /// <summary>
    /// Root OpenType metadata package.
    /// </summary>
    public partial class OpenTypeRootPackage : GalnoRas.Metadata.Common.RootMetadataPackage
    {
        /// <summary>
        /// One reader over the content stream, shared by both package getters.
        /// </summary>
        private readonly FontSignatureReader _fontFile;

        internal OpenTypeRootPackage(System.IO.Stream stream) : base(stream)
        {
            _fontFile = new FontSignatureReader(GetContentStream());

            // Set package getters.
            RegisterProperty(OpenTypeFontPackageProperty, GetOpenTypePackage, true);
            RegisterProperty(DigitalSignaturePackageProperty, GetDigitalSignaturePackage, true);
        }

        /// <summary>
        /// Gets package of font metadata.
        /// </summary>
        public OpenTypePackage OpenTypePackage
        {
            get { return GetValue(OpenTypeFontPackageProperty).ToClass<OpenTypePackage>(); }
        }

        /// <summary>
        /// Gets package of digital signature metadata. Returns null, if the document does not have such metadata.
        /// </summary>
        public GalnoRas.Metadata.Standards.Pkcs.CmsPackage DigitalSignaturePackage
        {
            get
            {
                // Signature metadata is offered only on a loaded package; otherwise a format
                // exception is thrown before GetValue is reached.
                ArgumentGuard.ThrowIfFalse(IsLoaded(), ExceptionFactory2.CreateFormatException());
                return GetValue(DigitalSignaturePackageProperty).ToClass<GalnoRas.Metadata.Standards.Pkcs.CmsPackage>();
            }
        }

        internal override GalnoRas.Metadata.Common.FileTypePackage SupportsWriting()
        {
            var format = GalnoRas.Metadata.Common.FileFormat.OpenType;
            var info = GetFileTypeInfo();
            var fileTypePackage = new GalnoRas.Metadata.Common.FileTypePackage(format, info, GetFileExtension());
            return fileTypePackage;
        }

        private OpenTypePackage GetOpenTypePackage()
        {
            EnsureFontsRead();
            OpenTypeFont[] fonts = _fontFile.GetFonts();

            // When the package is not loaded, only fonts[0] is kept, so a file holding several
            // fonts exposes just the first one.
            if (!IsLoaded())
            {
                fonts = new OpenTypeFont[] { fonts[0] };
            }

            return new OpenTypePackage(fonts);
        }

        private GalnoRas.Metadata.Standards.Pkcs.CmsPackage GetDigitalSignaturePackage()
        {
            if (IsLoaded())
            {
                EnsureFontsRead();

                // A null signature list gives a null package, which DigitalSignaturePackage passes
                // on to callers.
                if (_fontFile.GetSignatures() == null) return null;
                return new GalnoRas.Metadata.Standards.Pkcs.CmsPackage(_fontFile.GetSignatures(), _fontFile.GetSignatureFlags());
            }

            return null;
        }

        private void EnsureFontsRead()
        {
            // Fonts are read here only while the reader reports no signature.
            if (!_fontFile.HasSignature())
            {
                _fontFile.ReadFonts();
            }
        }

        private string GetFileTypeInfo()
        {
            // Only the TrueTypeOsX version of the first font yields "TrueType"; every other
            // version is labelled "OpenType". Reading OpenTypePackage here runs the registered
            // font getter.
            if (this.OpenTypePackage.Fonts[0].SfntVersion == OpenTypeVersion.TrueTypeOsX)
            {
                return "TrueType";
            }

            return "OpenType";
        }
    }
}
