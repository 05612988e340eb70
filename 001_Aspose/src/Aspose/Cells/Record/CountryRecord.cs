/*
 * Builds the 4-byte BIFF record 0x8C holding two 16-bit codes, the first from language and the
 * second from region. A Default argument is replaced by a code derived from the current culture
 * and, for the region, the current region. Other values are written as their numeric enum value.
 */
using System.Globalization;

namespace Aspose.Cells.Record
{
    internal class CountryRecord : BIFFRecord
    {
        public CountryRecord(CountryCode language, CountryCode region)
        {
            Identifier = 0x8C;
            Length = 4;
            data = new byte[4];

            ushort code;
            CultureInfo culture=null;
            if (language == CountryCode.Default)
            {
                culture = CultureInfo.CurrentCulture;
                code = GetCode(culture);                
            }
            else
                code = (ushort)language;
            System.Array.Copy(System.BitConverter.GetBytes(code), data, 2);
            if(region==CountryCode.Default)
            {
                if (culture == null)
                    culture = CultureInfo.CurrentCulture;
                code = GetCode(RegionInfo.CurrentRegion, culture);
            }
            else
                code = (ushort)region;
            System.Array.Copy(System.BitConverter.GetBytes(code), 0, data, 2, 2);
        }

        /// <summary>
        /// Region BEL maps to 32; any other region, or an exception raised here, falls back to the
        /// language-based code.
        /// </summary>
        private ushort GetCode(RegionInfo region, CultureInfo culture)
        {
            try
            {
                switch (region.ThreeLetterISORegionName)
                {
                    case "BEL":
                        return 32;
                    default:
                        return GetCode(culture);
                }
            }
            catch
            {
                return GetCode(culture);
            }
        }
        /// <summary>
        /// Maps the culture's three-letter language name: spa to 34, deu to 49, the four French
        /// names to 33, and anything else to 1.
        /// </summary>
        private ushort GetCode(CultureInfo culture)
        {
            switch (culture.ThreeLetterISOLanguageName)
            {
                case "spa":
                    return 34;
                case "deu":
                    return 49;
                case "fra":
                case "fre":
                case "frm":
                case "fro":
                    return 33;
                default:
                    return 1;
            }
        } 
    }
}
