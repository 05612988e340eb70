using Aspose.Font.Encoding;

namespace Aspose.Font.Ttf
{
    /// <summary>
    /// Glyphs lookup in the specified CMAP subtable.
    /// </summary>
    public class TtfEncodingParameters : IEncodingParameters
    {
        private ushort platformId;

        private ushort platformSpecificId;

        public TtfEncodingParameters(ushort platformId, ushort platformSpecificId)
        {
            this.PlatformId = platformId;
            this.PlatformSpecificId = platformSpecificId;
        }

        /// <summary> Gets / sets the platform's ID. </summary>
        public ushort PlatformId
        {
            get
            {
                return this.platformId;
            }
            set
            {
                this.platformId = value;
            }
        }

        /// <summary> Gets / sets the platform-specific ID. </summary>
        public ushort PlatformSpecificId
        {
            get
            {
                return this.platformSpecificId;
            }
            set
            {
                this.platformSpecificId = value;
            }
        }
    }
}
