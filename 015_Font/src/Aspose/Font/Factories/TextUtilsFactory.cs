/*
 * Builds Morse encoders and decoders, in plain and font-level forms, and chooses a character
 * merger for a pair of fonts. Every encoder and decoder this factory returns shares the same two
 * objects held in its fields. The merger depends on the runtime types of both fonts and the
 * requested output type: two TtfFont objects with TTF output get a TtfFontPairConverter, and two
 * CffFont objects with CFF output get a CffFontLoader. Any other combination yields null.
 */
using Aspose.Font;
using Aspose.Font.Cff;
using Aspose.Font.TextUtils;
using Aspose.Font.Ttf;
using Aspose.Font.Common_FontMerger;

namespace Aspose.Font.Factories
{
    public class TextUtilsFactory
    {
        private readonly FontSettingsProvider fontSettings = new MorseAlphabetProvider();

        /// <summary>
        /// Set once per factory instance; every encoder and decoder below receives this same
        /// options object and the same settings provider.
        /// </summary>
        private readonly IMorseOptions morseOptions = AppConfig.fcq().fcr().lle();

        public IMorseDecoder GetMorseDecoder()
        {
            return new MorseDecoder(fontSettings, morseOptions);
        }

        public IMorseEncoder GetMorseEncoder()
        {
            return new MorseEncoder(fontSettings, morseOptions);
        }

        public IFontMorseDecoder GetFontMorseDecoder()
        {
            // The font-level decoder wraps a new plain decoder and also takes the settings
            // provider directly.
            return new MorseTextDecoder(new MorseDecoder(fontSettings, morseOptions), fontSettings);
        }

        public IFontMorseEncoder GetFontMorseEncoder()
        {
            return new MorseFontEncoder(new MorseEncoder(fontSettings, morseOptions));
        }

        public FontCharactersMerger GetFontCharactersMerger(Font primaryFont, Font secondaryFont, FontType outType)
        {
            if (primaryFont is TtfFont && secondaryFont is TtfFont
                && outType == FontType.TTF)
            {
                return new TtfFontPairConverter(primaryFont as TtfFont, secondaryFont as TtfFont);
            }

            // Reached when the TTF case fails, for example with mixed TTF and CFF inputs, which
            // fail here too and fall through to null.
            if (CheckFontsForCffMerge(primaryFont, secondaryFont, outType))
            {
                return new CffFontLoader(primaryFont as CffFont, secondaryFont as CffFont);
            }

            return null;
        }

        private bool CheckFontsForCffMerge(Font first, Font second, FontType outType)
        {
            CffFont firstCff = first as CffFont;
            CffFont secondCff = second as CffFont;
            if (firstCff == null || secondCff == null)
            {
                return false;
            }

            if (outType != FontType.CFF)
            {
                return false;
            }

            // A CID-keyed font on either side rules out the CFF merge, even when both are CFF and
            // the output is CFF.
            if (firstCff.IsCidKeyedFont || secondCff.IsCidKeyedFont)
            {
                return false;
            }

            return true;
        }
    }
}
