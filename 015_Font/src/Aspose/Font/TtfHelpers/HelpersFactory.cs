/*
 * Creates the character merger for two TTF fonts by returning a FontMerger built from both fonts.
 */
namespace Aspose.Font.TtfHelpers
{
    using Aspose.Font.Ttf;

    public static class HelpersFactory
    {
        /// <summary>
        /// Provides font characters merger.
        /// </summary>
        public static IFontCharactersMerger GetFontCharactersMerger(TtfFont font1, TtfFont font2)
        {
            return new FontMerger(font1, font2);
        }
    }
}
