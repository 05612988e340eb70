using Aspose.Font.Sources;

namespace Aspose.Font.Ttf
{
    /// <summary>
    /// Represents TTC as a single (but not full-featured) TTF font.
    /// </summary>
    public class TtcFontFileDefinition : FontFileDefinition
    {
        private int fontIndex;

        public TtcFontFileDefinition(int fontIndex, string fileExtension, StreamSource streamSource, long offset)
            : base(null, fileExtension, streamSource, offset)
        {
            this.fontIndex = fontIndex;
        }

        /// <summary> Gets the index of the current TTC file font. </summary>
        public long FontIndex => this.fontIndex;
    }
}
