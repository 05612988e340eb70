namespace Aspose.Font.Ttf
{
    /// <summary> Information about the TrueType license mapping. </summary>
    public class LicenseFlags
    {
        private ushort fsType;

        private readonly bool fsTypeAbsent;

        internal LicenseFlags(ushort fsType)
        {
            this.fsType = fsType;
            this.fsTypeAbsent = false;
        }

        internal LicenseFlags()
        {
            this.fsType = 0;
            this.fsTypeAbsent = true;
        }

        /// <summary> Reports the font embedding licensing rights of the TrueType font. </summary>
        public ushort FSType => this.fsType;

        /// <summary> TrueType fonts may be silently embedded. </summary>
        public bool IsInstallableEmbedding
        {
            get
            {
                if (this.fsType == 0)
                {
                    return !this.fsTypeAbsent;
                }
                return false;
            }
        }

        /// <summary> Fonts that include embedding restriction bits must not be modified, subsetted or converted to other formats. </summary>
        public bool IsRestrictedLicenseEmbedding => (this.fsType & 2) != 0;

        /// <summary> The font may be embedded, and temporarily loaded on the remote system, in which the document can be viewed or printed. </summary>
        public bool IsPreviewAndPrintEmbedding => (this.fsType & 4) != 0;

        /// <summary> The font may be embedded and temporarily loaded on the remote system, in which the document can be viewed, printed and edited. </summary>
        public bool IsEditableEmbedding => (this.fsType & 8) != 0;

        /// <summary> The font outline data (glyph description data) will not be subsetted. </summary>
        public bool IsNoSubsettingEmbedding => (this.fsType & 0x100) != 0;

        /// <summary> The font data (TTF files) must not be embedded. </summary>
        public bool IsBitmapOnlyEmbedding => (this.fsType & 0x200) != 0;

        /// <summary> Check license type. </summary>
        public bool IsReservedType => (this.fsType & 1) != 0;

        /// <summary> True, if the OS/2 table is absent and no licensing information is available. </summary>
        public bool FSTypeAbsent => this.fsTypeAbsent;
    }
}
