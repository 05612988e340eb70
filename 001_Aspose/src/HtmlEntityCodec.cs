/*
 * Converts between single characters and replacement strings held in StringTable. EscapeChar picks
 * a table string for five ASCII characters and for every code from 160 to 255, and returns null
 * for characters it leaves as they are. Other characters go to a NumberFormatter fallback that
 * also raises a flag the caller owns. EntityToCodePoint goes the other way, matching a whole
 * string against table keys that EscapeChar also uses and returning the code, or -1. The hex
 * helpers classify and value single digits, while CodePointToString and Identity pass their input
 * straight on.
 */
using System;

internal sealed class HtmlEntityCodec
{
    /// <summary>
    /// Hands the code point unchanged to NumberFormatter.aped and returns whatever string that
    /// builds; this method does no range check of its own.
    /// </summary>
    public static String CodePointToString(int codePoint)
    {
        return NumberFormatter.aped(codePoint);
    }

    /// <summary>
    /// Accepts exactly 22 characters, the ASCII digits and A–F in both cases, which are the same
    /// characters HexDigitValue maps to a value, so a true result here guarantees HexDigitValue
    /// returns something in 0–15.
    /// </summary>
    public static bool IsHexDigit(char c)
    {
        switch (c)
        {
        case '0':
        case '1':
        case '2':
        case '3':
        case '4':
        case '5':
        case '6':
        case '7':
        case '8':
        case '9':
        case 'A':
        case 'B':
        case 'C':
        case 'D':
        case 'E':
        case 'F':
        case 'a':
        case 'b':
        case 'c':
        case 'd':
        case 'e':
        case 'f':
            {
                // Both letter cases are listed, so 'c' and 'C' are treated alike, and any
                // character outside these labels, such as 'g' or a full-width digit, falls to the
                // default.
                return true;
            }

        default:
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Returns 0–15 for a hex digit and -1 for anything else, so a caller can test and convert in
    /// one call; for example '7' gives 7, 'f' gives 15 and 'z' gives -1.
    /// </summary>
    public static int HexDigitValue(char c)
    {
        switch (c)
        {
        case '0':
        case '1':
        case '2':
        case '3':
        case '4':
        case '5':
        case '6':
        case '7':
        case '8':
        case '9':
            {
                // ASCII digits are contiguous, so subtracting '0' gives 0–9 directly; '9' (57)
                // minus '0' (48) is 9.
                return c - '0';
            }

        case 'A':
        case 'B':
        case 'C':
        case 'D':
        case 'E':
        case 'F':
        case 'a':
        case 'b':
        case 'c':
        case 'd':
        case 'e':
        case 'f':
            {
                // ORing with the space character (0x20) sets the bit that separates ASCII upper
                // and lower case, folding 'A'–'F' onto 'a'–'f'. For 'B' (66), 66 | 32 is 98, and
                // 98 - 97 + 10 gives 11; for 'b' the OR changes nothing and the result is the
                // same.
                return (c | ' ') - 'a' + 10;
            }

        default:
            {
                // A caller that skips IsHexDigit must check for -1 before using the result in
                // arithmetic, such as multiplying an accumulated value by 16, or the value will
                // silently go wrong.
                return -1;
            }
        }
    }

    /// <summary>
    /// Returns the replacement text for one character, or null when the character is left as it is.
    /// Codes 32–55295 are settled entirely by the table switch. Control characters, surrogate
    /// halves and U+FFFE/U+FFFF reach the NumberFormatter fallback, except line feed and carriage
    /// return when escapeLineBreaks is false. usedNumericEscape is a one-element array used as an
    /// out flag; it is only ever set to true, never cleared, so a caller can pass the same array
    /// across many calls and check once afterwards whether any character took the fallback.
    /// </summary>
    public static String EscapeChar(char c, bool[] usedNumericEscape, bool escapeLineBreaks)
    {
        int code = c;
        // 55295 is U+D7FF, the last code unit below the surrogate block, so this branch covers
        // space, the rest of printable ASCII and everything up to the surrogates. 'A' (65) enters
        // it, matches no case and returns null.
        if (code >= 32 && code <= 55295)
        {
            switch (code)
            {
            // Codes 34, 39, 38, 60 and 62 are the double quote, apostrophe, ampersand, less-than
            // and greater-than characters. They are the only ASCII codes given a table string;
            // each takes its own StringTable key.
            case 34:
                {
                    return StringTable.xjd(-301353985);
                }

            case 39:
                {
                    return StringTable.xjd(-301224413);
                }

            case 38:
                {
                    return StringTable.xjd(-301382472);
                }

            case 60:
                {
                    return StringTable.xjd(-301224762);
                }

            case 62:
                {
                    return StringTable.xjd(-301224920);
                }

            // Every code from 160 to 255, the Latin-1 Supplement block, has its own case with its
            // own StringTable key. EntityToCodePoint compares its input against these keys,
            // grouped by length and second character.
            case 160:
                {
                    return StringTable.xjd(-301351517);
                }

            case 161:
                {
                    return StringTable.xjd(-301224945);
                }

            case 162:
                {
                    return StringTable.xjd(-301224355);
                }

            case 163:
                {
                    return StringTable.xjd(-301224859);
                }

            case 164:
                {
                    return StringTable.xjd(-301227405);
                }

            case 165:
                {
                    return StringTable.xjd(-301224814);
                }

            case 166:
                {
                    return StringTable.xjd(-301227427);
                }

            case 167:
                {
                    return StringTable.xjd(-301224010);
                }

            case 168:
                {
                    return StringTable.xjd(-301224818);
                }

            case 169:
                {
                    return StringTable.xjd(-301224376);
                }

            case 170:
                {
                    return StringTable.xjd(-301223942);
                }

            case 171:
                {
                    return StringTable.xjd(-301224873);
                }

            case 172:
                {
                    return StringTable.xjd(-301224794);
                }

            case 173:
                {
                    return StringTable.xjd(-301224710);
                }

            case 174:
                {
                    return StringTable.xjd(-301224714);
                }

            case 175:
                {
                    return StringTable.xjd(-301223981);
                }

            case 176:
                {
                    return StringTable.xjd(-301224734);
                }

            case 177:
                {
                    return StringTable.xjd(-301227442);
                }

            case 178:
                {
                    return StringTable.xjd(-301224031);
                }

            case 179:
                {
                    return StringTable.xjd(-301224036);
                }

            case 180:
                {
                    return StringTable.xjd(-301224531);
                }

            case 181:
                {
                    return StringTable.xjd(-301224459);
                }

            case 182:
                {
                    return StringTable.xjd(-301223986);
                }

            case 183:
                {
                    return StringTable.xjd(-301227096);
                }

            case 184:
                {
                    return StringTable.xjd(-301224495);
                }

            case 185:
                {
                    return StringTable.xjd(-301224049);
                }

            case 186:
                {
                    return StringTable.xjd(-301223947);
                }

            case 187:
                {
                    return StringTable.xjd(-301224509);
                }

            case 188:
                {
                    return StringTable.xjd(-301227111);
                }

            case 189:
                {
                    return StringTable.xjd(-301227126);
                }

            case 190:
                {
                    return StringTable.xjd(-301227013);
                }

            case 191:
                {
                    return StringTable.xjd(-301227020);
                }

            case 192:
                {
                    return StringTable.xjd(-301227065);
                }

            case 193:
                {
                    return StringTable.xjd(-301227216);
                }

            case 194:
                {
                    return StringTable.xjd(-301224679);
                }

            case 195:
                {
                    return StringTable.xjd(-301227231);
                }

            case 196:
                {
                    return StringTable.xjd(-301224135);
                }

            case 197:
                {
                    return StringTable.xjd(-301224693);
                }

            case 198:
                {
                    return StringTable.xjd(-301224699);
                }

            case 199:
                {
                    return StringTable.xjd(-301227246);
                }

            case 200:
                {
                    return StringTable.xjd(-301227261);
                }

            case 201:
                {
                    return StringTable.xjd(-301227140);
                }

            case 202:
                {
                    return StringTable.xjd(-301224585);
                }

            case 203:
                {
                    return StringTable.xjd(-301224140);
                }

            case 204:
                {
                    return StringTable.xjd(-301227155);
                }

            case 205:
                {
                    return StringTable.xjd(-301227170);
                }

            case 206:
                {
                    return StringTable.xjd(-301224607);
                }

            case 207:
                {
                    return StringTable.xjd(-301224153);
                }

            case 208:
                {
                    return StringTable.xjd(-301224738);
                }

            case 209:
                {
                    return StringTable.xjd(-301227185);
                }

            case 210:
                {
                    return StringTable.xjd(-301227848);
                }

            case 211:
                {
                    return StringTable.xjd(-301227863);
                }

            case 212:
                {
                    return StringTable.xjd(-301224621);
                }

            case 213:
                {
                    return StringTable.xjd(-301227878);
                }

            case 214:
                {
                    return StringTable.xjd(-301224174);
                }

            case 215:
                {
                    return StringTable.xjd(-301227329);
                }

            case 216:
                {
                    return StringTable.xjd(-301227893);
                }

            case 217:
                {
                    return StringTable.xjd(-301227900);
                }

            case 218:
                {
                    return StringTable.xjd(-301227787);
                }

            case 219:
                {
                    return StringTable.xjd(-301227385);
                }

            case 220:
                {
                    return StringTable.xjd(-301224179);
                }

            case 221:
                {
                    return StringTable.xjd(-301227802);
                }

            case 222:
                {
                    return StringTable.xjd(-301227279);
                }

            case 223:
                {
                    return StringTable.xjd(-301227293);
                }

            case 224:
                {
                    return StringTable.xjd(-301227817);
                }

            case 225:
                {
                    return StringTable.xjd(-301227840);
                }

            case 226:
                {
                    return StringTable.xjd(-301224545);
                }

            case 227:
                {
                    return StringTable.xjd(-301227983);
                }

            case 228:
                {
                    return StringTable.xjd(-301224418);
                }

            case 229:
                {
                    return StringTable.xjd(-301224567);
                }

            case 230:
                {
                    return StringTable.xjd(-301224453);
                }

            case 231:
                {
                    return StringTable.xjd(-301227412);
                }

            case 232:
                {
                    return StringTable.xjd(-301227998);
                }

            case 233:
                {
                    return StringTable.xjd(-301228013);
                }

            case 234:
                {
                    return StringTable.xjd(-301227313);
                }

            case 235:
                {
                    return StringTable.xjd(-301224329);
                }

            case 236:
                {
                    return StringTable.xjd(-301227035);
                }

            case 237:
                {
                    return StringTable.xjd(-301227050);
                }

            case 238:
                {
                    return StringTable.xjd(-301224839);
                }

            case 239:
                {
                    return StringTable.xjd(-301224072);
                }

            case 240:
                {
                    return StringTable.xjd(-301224758);
                }

            case 241:
                {
                    return StringTable.xjd(-301228020);
                }

            case 242:
                {
                    return StringTable.xjd(-301227907);
                }

            case 243:
                {
                    return StringTable.xjd(-301227922);
                }

            case 244:
                {
                    return StringTable.xjd(-301227463);
                }

            case 245:
                {
                    return StringTable.xjd(-301227937);
                }

            case 246:
                {
                    return StringTable.xjd(-301223968);
                }

            case 247:
                {
                    return StringTable.xjd(-301227591);
                }

            case 248:
                {
                    return StringTable.xjd(-301227960);
                }

            case 249:
                {
                    return StringTable.xjd(-301227621);
                }

            case 250:
                {
                    return StringTable.xjd(-301227628);
                }

            case 251:
                {
                    return StringTable.xjd(-301227483);
                }

            case 252:
                {
                    return StringTable.xjd(-301224085);
                }

            case 253:
                {
                    return StringTable.xjd(-301227643);
                }

            case 254:
                {
                    return StringTable.xjd(-301227351);
                }

            case 255:
                {
                    return StringTable.xjd(-301224090);
                }

            // Any other code in 32–55295, including the remaining printable ASCII and everything
            // from 256 up, needs no replacement and yields null. The fallback below is never
            // reached from this range.
            default:
                {
                    return null;
                }
            }
        }

        // 57344–65533 is U+E000 to U+FFFD, the part of the Basic Multilingual Plane above the
        // surrogates up to the replacement character; such characters are written as they are and
        // return null.
        if (code >= 57344 && code <= 65533 || code > 65536 && code <= 1114111)
        {
            return null;
        }

        // Reached only for codes below 32, surrogate halves 55296–57343, and 65534–65535. When
        // escapeLineBreaks is false, line feed (10) and carriage return (13) stay literal and
        // return null. A tab (9) is not spared and always continues to the fallback.
        if (!escapeLineBreaks)
        {
            if (c == '\n' || c == '\r')
            {
                return null;
            }
        }

        // The fallback text comes from NumberFormatter.apej for the raw code. For U+D800 (55296)
        // neither of the two checks above matches, so it ends here, as does '\n' when
        // escapeLineBreaks is true.
        String result = NumberFormatter.apej(code);
        // The flag is written only on this path, so a true value after a batch of calls means at
        // least one character needed the fallback. A zero-length array would throw here.
        usedNumericEscape[0] = true;
        return result;
    }

    /// <summary>
    /// Maps a table string back to its character code, or returns -1 when the string is null or not
    /// recognised. It first splits on length (4 to 8) and then on the second character. Each input
    /// is then compared only with the few candidates in its bucket rather than with the whole
    /// table. The comparisons use string equality, which is exact and case-sensitive, so a key
    /// differing only in letter case returns -1.
    /// </summary>
    public static int EntityToCodePoint(String entity)
    {
        if (entity == null)
        {
            // Null is turned away first so the Length read below cannot throw.
            return -1;
        }

        // Lengths outside 4–8 match no case and drop straight to the final -1 without any
        // comparison. Every bucket holds strings of at least four characters, so reading entity[1]
        // inside them never goes out of range.
        switch (entity.Length)
        {
        case 6:
            // Second-character dispatch for six-character inputs: a string whose second character
            // has no label here, such as 'z', leaves the inner switch and returns -1 without
            // comparing anything.
            switch (entity[1])
            {
            case 'A':
                // The string EscapeChar returns for 196 is the key tested here, so feeding it back
                // through this method yields 196 again.
                if (entity == StringTable.xjd(-301224135))
                {
                    return 196;
                }

                break;
            case 'E':
                if (entity == StringTable.xjd(-301224140))
                {
                    return 203;
                }

                break;
            case 'I':
                if (entity == StringTable.xjd(-301224153))
                {
                    return 207;
                }

                break;
            case 'O':
                if (entity == StringTable.xjd(-301224174))
                {
                    return 214;
                }

                break;
            case 'U':
                if (entity == StringTable.xjd(-301224179))
                {
                    return 220;
                }

                break;
            case 'a':
                if (entity == StringTable.xjd(-301224413))
                {
                    return 39;
                }

                // Where several candidates share a second character they are tested one after
                // another. The first exact match returns, and a miss on all of them reaches break.
                if (entity == StringTable.xjd(-301224418))
                {
                    return 228;
                }

                break;
            case 'c':
                if (entity == StringTable.xjd(-301224355))
                {
                    return 162;
                }

                if (entity == StringTable.xjd(-301224376))
                {
                    return 169;
                }

                break;
            case 'e':
                if (entity == StringTable.xjd(-301224329))
                {
                    return 235;
                }

                break;
            case 'i':
                if (entity == StringTable.xjd(-301224072))
                {
                    return 239;
                }

                break;
            case 'm':
                if (entity == StringTable.xjd(-301223981))
                {
                    return 175;
                }

                break;
            case 'n':
                if (entity == StringTable.xjd(-301351517))
                {
                    return 32;
                }

                break;
            case 'o':
                if (entity == StringTable.xjd(-301223942))
                {
                    return 170;
                }

                if (entity == StringTable.xjd(-301223947))
                {
                    return 186;
                }

                if (entity == StringTable.xjd(-301223968))
                {
                    return 246;
                }

                break;
            case 'p':
                if (entity == StringTable.xjd(-301223986))
                {
                    return 182;
                }

                break;
            case 'q':
                if (entity == StringTable.xjd(-301353985))
                {
                    return 34;
                }

                break;
            case 's':
                if (entity == StringTable.xjd(-301224010))
                {
                    return 167;
                }

                if (entity == StringTable.xjd(-301224031))
                {
                    return 178;
                }

                if (entity == StringTable.xjd(-301224036))
                {
                    return 179;
                }

                if (entity == StringTable.xjd(-301224049))
                {
                    return 185;
                }

                break;
            case 'u':
                if (entity == StringTable.xjd(-301224085))
                {
                    return 252;
                }

                break;
            case 'y':
                if (entity == StringTable.xjd(-301224090))
                {
                    return 255;
                }

                break;
            }

            // This break leaves the length switch, so an unmatched six-character input ends at the
            // shared return -1 at the bottom.
            break;
        case 5:
            // Five-character inputs are dispatched on the labels E, a, d, e, n, r, s, u and y,
            // each with a single candidate. A five-character string whose second character is 'a'
            // is compared with one key and yields 38 on a match.
            switch (entity[1])
            {
            case 'E':
                if (entity == StringTable.xjd(-301224738))
                {
                    return 208;
                }

                break;
            case 'a':
                if (entity == StringTable.xjd(-301382472))
                {
                    return 38;
                }

                break;
            case 'd':
                if (entity == StringTable.xjd(-301224734))
                {
                    return 176;
                }

                break;
            case 'e':
                if (entity == StringTable.xjd(-301224758))
                {
                    return 240;
                }

                break;
            case 'n':
                if (entity == StringTable.xjd(-301224794))
                {
                    return 172;
                }

                break;
            case 'r':
                if (entity == StringTable.xjd(-301224714))
                {
                    return 174;
                }

                break;
            case 's':
                if (entity == StringTable.xjd(-301224710))
                {
                    return 173;
                }

                break;
            case 'u':
                if (entity == StringTable.xjd(-301224818))
                {
                    return 168;
                }

                break;
            case 'y':
                if (entity == StringTable.xjd(-301224814))
                {
                    return 165;
                }

                break;
            }

            break;
        case 4:
            // Four-character inputs have just two candidates: a second character of 'g' is
            // compared with one key giving 62, and 'l' with another giving 60. A four-character
            // string with any other second character, say 'x', skips both and returns -1.
            switch (entity[1])
            {
            case 'g':
                if (entity == StringTable.xjd(-301224920))
                {
                    return 62;
                }

                break;
            case 'l':
                if (entity == StringTable.xjd(-301224762))
                {
                    return 60;
                }

                break;
            }

            break;
        case 7:
            // Seven-character inputs are dispatched the same way. Under most labels only one or
            // two keys are tried, so a miss costs at most a handful of comparisons.
            switch (entity[1])
            {
            case 'A':
                if (entity == StringTable.xjd(-301224679))
                {
                    return 194;
                }

                if (entity == StringTable.xjd(-301224693))
                {
                    return 197;
                }

                if (entity == StringTable.xjd(-301224699))
                {
                    return 198;
                }

                break;
            case 'E':
                if (entity == StringTable.xjd(-301224585))
                {
                    return 202;
                }

                break;
            case 'I':
                if (entity == StringTable.xjd(-301224607))
                {
                    return 206;
                }

                break;
            case 'O':
                if (entity == StringTable.xjd(-301224621))
                {
                    return 212;
                }

                break;
            case 'T':
                if (entity == StringTable.xjd(-301227279))
                {
                    return 222;
                }

                break;
            case 'U':
                if (entity == StringTable.xjd(-301227385))
                {
                    return 219;
                }

                break;
            // Four candidates share second character 'a' in this bucket, so an unmatched
            // seven-character input of this shape costs up to four string comparisons before
            // falling to -1.
            case 'a':
                if (entity == StringTable.xjd(-301224531))
                {
                    return 180;
                }

                if (entity == StringTable.xjd(-301224545))
                {
                    return 226;
                }

                if (entity == StringTable.xjd(-301224567))
                {
                    return 229;
                }

                if (entity == StringTable.xjd(-301224453))
                {
                    return 230;
                }

                break;
            case 'c':
                if (entity == StringTable.xjd(-301224495))
                {
                    return 184;
                }

                break;
            case 'e':
                if (entity == StringTable.xjd(-301227313))
                {
                    return 234;
                }

                break;
            case 'i':
                if (entity == StringTable.xjd(-301224945))
                {
                    return 161;
                }

                if (entity == StringTable.xjd(-301224839))
                {
                    return 238;
                }

                break;
            case 'l':
                if (entity == StringTable.xjd(-301224873))
                {
                    return 171;
                }

                break;
            case 'm':
                if (entity == StringTable.xjd(-301224459))
                {
                    return 181;
                }

                break;
            case 'o':
                if (entity == StringTable.xjd(-301227463))
                {
                    return 244;
                }

                break;
            case 'p':
                if (entity == StringTable.xjd(-301224859))
                {
                    return 163;
                }

                break;
            case 'r':
                if (entity == StringTable.xjd(-301224509))
                {
                    return 187;
                }

                break;
            case 's':
                if (entity == StringTable.xjd(-301227293))
                {
                    return 223;
                }

                break;
            case 't':
                if (entity == StringTable.xjd(-301227329))
                {
                    return 215;
                }

                if (entity == StringTable.xjd(-301227351))
                {
                    return 254;
                }

                break;
            case 'u':
                if (entity == StringTable.xjd(-301227483))
                {
                    return 251;
                }

                break;
            }

            break;
        case 8:
            // Eight-character inputs form the longest bucket handled. Any longer string matched no
            // length case above and has already been answered with -1.
            switch (entity[1])
            {
            case 'A':
                if (entity == StringTable.xjd(-301227065))
                {
                    return 192;
                }

                if (entity == StringTable.xjd(-301227216))
                {
                    return 193;
                }

                if (entity == StringTable.xjd(-301227231))
                {
                    return 195;
                }

                break;
            case 'C':
                if (entity == StringTable.xjd(-301227246))
                {
                    return 199;
                }

                break;
            case 'E':
                if (entity == StringTable.xjd(-301227261))
                {
                    return 200;
                }

                if (entity == StringTable.xjd(-301227140))
                {
                    return 201;
                }

                break;
            case 'I':
                if (entity == StringTable.xjd(-301227155))
                {
                    return 204;
                }

                if (entity == StringTable.xjd(-301227170))
                {
                    return 205;
                }

                break;
            case 'N':
                if (entity == StringTable.xjd(-301227185))
                {
                    return 209;
                }

                break;
            // Second character 'O' carries four candidates here, returning 210, 211, 213 or 216.
            // The codes are not consecutive because 212 and 214 are matched in the seven- and
            // six-character buckets.
            case 'O':
                if (entity == StringTable.xjd(-301227848))
                {
                    return 210;
                }

                if (entity == StringTable.xjd(-301227863))
                {
                    return 211;
                }

                if (entity == StringTable.xjd(-301227878))
                {
                    return 213;
                }

                if (entity == StringTable.xjd(-301227893))
                {
                    return 216;
                }

                break;
            case 'U':
                if (entity == StringTable.xjd(-301227900))
                {
                    return 217;
                }

                if (entity == StringTable.xjd(-301227787))
                {
                    return 218;
                }

                break;
            case 'Y':
                if (entity == StringTable.xjd(-301227802))
                {
                    return 221;
                }

                break;
            case 'a':
                if (entity == StringTable.xjd(-301227817))
                {
                    return 224;
                }

                if (entity == StringTable.xjd(-301227840))
                {
                    return 225;
                }

                if (entity == StringTable.xjd(-301227983))
                {
                    return 227;
                }

                break;
            case 'b':
                if (entity == StringTable.xjd(-301227427))
                {
                    return 166;
                }

                break;
            case 'c':
                if (entity == StringTable.xjd(-301227405))
                {
                    return 164;
                }

                if (entity == StringTable.xjd(-301227412))
                {
                    return 231;
                }

                break;
            case 'd':
                if (entity == StringTable.xjd(-301227591))
                {
                    return 247;
                }

                break;
            case 'e':
                if (entity == StringTable.xjd(-301227998))
                {
                    return 232;
                }

                if (entity == StringTable.xjd(-301228013))
                {
                    return 233;
                }

                break;
            case 'f':
                if (entity == StringTable.xjd(-301227111))
                {
                    return 188;
                }

                if (entity == StringTable.xjd(-301227126))
                {
                    return 189;
                }

                if (entity == StringTable.xjd(-301227013))
                {
                    return 190;
                }

                break;
            case 'i':
                if (entity == StringTable.xjd(-301227020))
                {
                    return 191;
                }

                if (entity == StringTable.xjd(-301227035))
                {
                    return 236;
                }

                if (entity == StringTable.xjd(-301227050))
                {
                    return 237;
                }

                break;
            case 'm':
                if (entity == StringTable.xjd(-301227096))
                {
                    return 183;
                }

                break;
            case 'n':
                if (entity == StringTable.xjd(-301228020))
                {
                    return 241;
                }

                break;
            case 'o':
                if (entity == StringTable.xjd(-301227907))
                {
                    return 242;
                }

                if (entity == StringTable.xjd(-301227922))
                {
                    return 243;
                }

                if (entity == StringTable.xjd(-301227937))
                {
                    return 245;
                }

                if (entity == StringTable.xjd(-301227960))
                {
                    return 248;
                }

                break;
            case 'p':
                if (entity == StringTable.xjd(-301227442))
                {
                    return 177;
                }

                break;
            case 'u':
                if (entity == StringTable.xjd(-301227621))
                {
                    return 249;
                }

                if (entity == StringTable.xjd(-301227628))
                {
                    return 250;
                }

                break;
            case 'y':
                if (entity == StringTable.xjd(-301227643))
                {
                    return 253;
                }

                break;
            }

            break;
        }

        // Reached after a length miss, a second-character miss or failed comparisons inside a
        // bucket. -1 cannot be mistaken for a real result, since every code this method returns
        // lies between 32 and 255.
        return -1;
    }

    /// <summary>
    /// Returns its argument unchanged, null included, with no check or conversion.
    /// </summary>
    public static String Identity(String value)
    {
        return value;
    }
}
