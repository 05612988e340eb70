/*
 * Decodes HTML character references in a string. Parse walks the text once and copies ordinary
 * characters straight into a StringBuilder. For each '&' it gathers a short candidate run and
 * hands it to ParseEntityCode, which turns "&#..." runs into code points and looks named runs up
 * in CvtISO88591Characters. A run that cannot be converted is written back unchanged, so malformed
 * input never loses characters. The class keeps no state, so calls are independent.
 */
using System;

namespace Aspose.Cells.HTML
{
    class HTMLEntityCodeParser
    {
        /// <summary>
        /// Returns a new string: "1 &amp;lt; 2 &amp;amp; 3" becomes "1 &lt; 2 &amp; 3". A null txt
        /// throws on txt.Length before anything is written.
        /// </summary>
        public static string Parse(string txt)
        {
            int n = txt.Length;
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            for (int i = 0; i < n; i++)
            {
                char c = txt[i];
                if (c == '&')
                {
                    // An '&' needs at least two characters after it to start a run. In "a&b" the
                    // '&' is copied as is, while "&b;" is still tried.
                    if (i + 2 < n)
                    {
                        System.Text.StringBuilder entityCode = new System.Text.StringBuilder();
                        // tmp starts as the '&' itself, so every run begins with '&' and
                        // ParseEntityCode can test index 1 for '#'.
                        char tmp = c;
                        bool isEntityCode = true;
                        // Collects text from the '&' up to the next ';'. At most 8 characters,
                        // counting the '&', may come before the ';'. "&plusmn;" fits, but
                        // "&thetasym;" has 9 and is copied as plain text.
                        while (tmp != ';')
                        {
                            entityCode.Append(tmp);
                            // When the limit trips, i sits on the ninth collected character. The
                            // outer loop's i++ resumes after it, so the rest, including any ';',
                            // is copied normally.
                            if (entityCode.Length > 8)
                            {
                                isEntityCode = false;
                                break;
                            }
                            i++;
                            if (i < n)
                            {
                                tmp = txt[i];
                                // Another '&' ends the run as plain text and starts the next one.
                                if (tmp == '&')
                                {
                                    // Stepping back one lets the outer loop's i++ land on this '&'
                                    // again, so it is examined as a new run rather than swallowed.
                                    i--;
                                    isEntityCode = false;
                                    break;
                                }
                            }
                            else
                            {
                                // The text ends without a ';'. The collected part is still parsed,
                                // which is the only way an unterminated "&nbsp" gets decoded.
                                break;
                            }
                        }
                        if (isEntityCode)
                        {
                            // tmp is ';' only when the loop stopped on the terminator. After the
                            // end-of-text break it holds the last character, and no ';' is added.
                            // In the ';' case i sits on it, and the outer i++ skips it so it is
                            // not copied twice.
                            if (tmp == ';')
                            {
                                entityCode.Append(';');
                            }
                            ParseEntityCode(result, entityCode);
                        }
                        else
                        {
                            // The collected characters go out verbatim.
                            result.Append(entityCode);
                        }
                    }
                    else
                    {
                        result.Append(c);
                    }
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
        #region Entity code parse
        /// <summary>
        /// Appends the decoded character or characters for one run to result. An exception anywhere
        /// inside is caught and the run is appended unchanged. This covers a number that does not
        /// parse, as in "&amp;#;" or "&amp;#12a;", and a code point that ConvertFromUtf32 rejects.
        /// </summary>
        internal static void ParseEntityCode(System.Text.StringBuilder result, System.Text.StringBuilder entityCode)
        {
            try
            {
                if (entityCode[1] == '#')
                {
                    char n = entityCode[2];
                    string code = entityCode.ToString().TrimEnd(';');
                    int value;
                    if (n == 'x' || n == 'X')
                    {
                        // Drops "&#x" and any ';'. For "&#x41;" that is "41", hex 0x41, giving 'A'.
                        value = Convert.ToInt32(code.Substring(3), 16);
                    }
                    else
                    {
                        // Drops "&#" and any ';'. For "&#65;" that is "65", giving 'A'.
                        value = int.Parse(code.Substring(2));
                    }
                    // Above 0xFFFF a code point needs a surrogate pair: "&#x1F600;" gives 0x1F600,
                    // which ConvertFromUtf32 turns into two chars. The length limit in Parse
                    // allows at most six decimal or five hex digits, so int parsing cannot
                    // overflow for runs that come from Parse.
                    if (value > 0xFFFF)
                    {
                        result.Append(char.ConvertFromUtf32(value));
                    }
                    else
                    {
                        // Values up to 0xFFFF fit in one char and are cast directly.
                        result.Append((char)value);
                    }
                }
                else
                {
                    // For named references, a '\0' from the lookup means the name is unknown, and
                    // the run is kept as it was.
                    char temp = CvtISO88591Characters(entityCode.ToString());
                    if (temp == '\0')
                    {
                        result.Append(entityCode);
                    }
                    else
                    {
                        result.Append(temp);
                    }
                }
            }
            catch
            {
                result.Append(entityCode);
            }
        }
        /// <summary>
        /// Maps a whole run, including its '&amp;' and any ';', to one character by exact,
        /// case-sensitive match. "&amp;Eacute;" and "&amp;eacute;" give different letters, and
        /// "&amp;AMP;" is not found. The table also holds entries above 0xFF, such as the curly
        /// quotes and "&amp;euro;".
        /// </summary>
        internal static char CvtISO88591Characters(string code)
        {
            switch (code)
            {
                case "&quot;": return '\"';
                case "&apos;": return '\'';
                case "&amp;": return '&';
                case "&lt;": return '<';
                case "&gt;": return '>';
                // These four names all return the ordinary space character ' '.
                case "&nbsp":
                case "&nbsp;":
                case "&ensp;":
                case "&emsp;": return ' ';
                case "&iexcl;": return '¡';
                case "&cent;": return '¢';
                case "&pound;": return '£';
                case "&curren;": return '¤';
                case "&yen;": return '¥';
                case "&brvbar;": return '¦';
                case "&sect;": return '§';
                case "&uml;": return '¨';
                case "&copy;": return '©';
                case "&ordf;": return 'ª';
                case "&laquo;": return '«';
                case "&not;": return '¬';
                case "&shy;": return (char)0xad;
                case "&reg;": return '®';
                case "&macr;": return '¯';
                case "&deg;": return '°';
                case "&plusmn;": return '±';
                case "&sup2;": return '²';
                case "&sup3;": return '³';
                case "&acute;": return '´';
                case "&micro;": return 'µ';
                case "&para;": return '¶';
                case "&middot;": return '·';
                case "&cedil;": return '¸';
                case "&sup1;": return '¹';
                case "&ordm;": return 'º';
                case "&raquo;": return '»';
                case "&frac14;": return '¼';
                case "&frac12;": return '½';
                case "&frac34;": return '¾';
                case "&iquest;": return '¿';
                case "&Agrave;": return 'À';
                case "&Aacute;": return 'Á';
                case "&Acirc;": return 'Â';
                case "&Atilde;": return 'Ã';
                case "&Auml;": return 'Ä';
                case "&Aring;": return 'Å';
                case "&AElig;": return 'Æ';
                case "&Ccedil;": return 'Ç';
                case "&Egrave;": return 'È';
                case "&Eacute;": return 'É';
                case "&Ecirc;": return 'Ê';
                case "&Euml;": return 'Ë';
                case "&Igrave;": return 'Ì';
                case "&Iacute;": return 'Í';
                case "&Icirc;": return 'Î';
                case "&Iuml;": return 'Ï';
                case "&ETH;": return 'Ð';
                case "&Ntilde;": return 'Ñ';
                case "&Ograve;": return 'Ò';
                case "&Oacute;": return 'Ó';
                case "&Ocirc;": return 'Ô';
                case "&Otilde;": return 'Õ';
                case "&Ouml;": return 'Ö';
                case "&times;": return '×';
                case "&Oslash;": return 'Ø';
                case "&Ugrave;": return 'Ù';
                case "&Uacute;": return 'Ú';
                case "&Ucirc;": return 'Û';
                case "&Uuml;": return 'Ü';
                case "&Yacute;": return 'Ý';
                case "&THORN;": return 'Þ';
                case "&szlig;": return 'ß';
                case "&agrave;": return 'à';
                case "&aacute;": return 'á';
                case "&acirc;": return 'â';
                case "&atilde;": return 'ã';
                case "&auml;": return 'ä';
                case "&aring;": return 'å';
                case "&aelig;": return 'æ';
                case "&ccedil;": return 'ç';
                case "&egrave;": return 'è';
                case "&eacute;": return 'é';
                case "&ecirc;": return 'ê';
                case "&euml;": return 'ë';
                case "&igrave;": return 'ì';
                case "&iacute;": return 'í';
                case "&icirc;": return 'î';
                case "&iuml;": return 'ï';
                case "&eth;": return 'ð';
                case "&ntilde;": return 'ñ';
                case "&ograve;": return 'ò';
                case "&oacute;": return 'ó';
                case "&ocirc;": return 'ô';
                case "&otilde;": return 'õ';
                case "&ouml;": return 'ö';
                case "&divide;": return '÷';
                case "&oslash;": return 'ø';
                case "&ugrave;": return 'ù';
                case "&uacute;": return 'ú';
                case "&ucirc;": return 'û';
                case "&uuml;": return 'ü';
                case "&yacute;": return 'ý';
                case "&thorn;": return 'þ';
                case "&yuml;": return 'ÿ';
                case "&lsquo;": return (char)0x2018;
                case "&rsquo;": return (char)0x2019;
                case "&hellip;": return (char)0x2026;
                case "&euro;": return (char)0x20ac;
                case "&lsaquo;": return (char)0x2039;
                case "&rsaquo;": return (char)0x203a;
                case "&oelig;": return (char)0x0153;
                case "&Yuml;": return (char)0x0178;
                case "&sbquo;": return (char)0x201a;
                case "&fnof;": return (char)0x0192;
                case "&bdquo;": return (char)0x201e;
                case "&dagger;": return (char)0x2020;
                case "&Dagger;": return (char)0x2021;
                case "&circ;": return (char)0x02c6;
                case "&permil;": return (char)0x2030;
                case "&Scaron;": return (char)0x0160;
                case "&OElig;": return (char)0x0152;
                case "&ldquo;": return (char)0x201c;
                case "&rdquo;": return (char)0x201d;
                case "&bull;": return (char)0x2022;
                case "&ndash;": return (char)0x2013;
                case "&mdash;": return (char)0x2014;
                case "&tilde;": return (char)0x02dc;
                case "&trade;": return (char)0x2122;
                case "&scaron;": return (char)0x0161;
                case "&ne;": return (char)0x2260;
                case "&le;": return (char)0x2264;
                case "&ge;": return (char)0x2265;
                case "&infin;": return (char)0x221e;
                // '\0' is the not-found signal that ParseEntityCode tests, so no entry may map to
                // '\0'.
                default: return '\0';
            }
        }
        #endregion
    }
}
