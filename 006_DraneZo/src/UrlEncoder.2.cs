/*
 * Percent-encodes and decodes text. EncodeCodePoint escapes a code point as one %XX group per
 * encoded byte through EncodeByte, and DecodePercentBytes turns such groups back into bytes. Three
 * predicates each widen the previous one: control or high characters, then delimiters, then
 * reserved characters. Builders are borrowed from StringBuilderPool2 and returned after their text
 * is read.
 */
using System.Text;
using System.Collections.Generic;

    internal sealed class UrlEncoder
    {
        internal string EncodeByte(byte b)
        {
            string retorno;
            StringBuilder sbuilder = StringBuilderPool2.afym();
            sbuilder.Append('%');
            sbuilder.Append(sau.epob(b));
            retorno = sbuilder.ToString();
            // The builder goes back to the pool only after ToString has copied its contents into
            // retorno.
            StringBuilderPool2.afyn(sbuilder);

            return retorno;
        }
        internal List<byte> DecodePercentBytes(List<byte> target)
        {
            List<byte> escapedByts = new List<byte>();
            for (int i = 0; i < target.Count; ++i)
            {
                if (target[i] != 37)//!= '%'
                    escapedByts.Add(target[i]);
                else
                {
                    // A '%' is decoded only when two more bytes follow and both pass fgbk.
                    // Otherwise the '%' is kept as a literal byte and scanning goes on from the
                    // next byte, so a trailing "%4" stays unchanged.
                    if (i + 2 < target.Count &&
                        CharClassifier.fgbk(target[i + 1]) &&
                        CharClassifier.fgbk(target[i + 2]))
                    {
                        char[] t = EncodingHelper.edjg().GetChars(new byte[] { target[i + 1], target[i + 2] });
                        // The two digits combine as first * 16 + second, so digit values 2 and 15
                        // give byte 47. The i += 2 together with the loop's ++i moves past both
                        // digits.
                        escapedByts.Add((byte)(CharClassifier.fgbs(t[0]) * 16 + CharClassifier.fgbs(t[1])));
                        i += 2;
                    }
                    else
                        escapedByts.Add(target[i]);
                }
            }
            return escapedByts;
        }
        internal string EncodeCodePoint(int c, CodePointPredicate isReser)
        {
            // Code points the predicate rejects are returned as their own text. The rest are
            // encoded by EncodingHelper.edjg(), and each byte is escaped, so a code point that
            // encodes to two bytes gives two %XX groups. ConvertFromUtf32 throws for surrogate or
            // out-of-range values.
            if (!isReser(c))
            {
                return char.ConvertFromUtf32(c);
            }
            byte[] inputEncoded = EncodingHelper.edjg().GetBytes(char.ConvertFromUtf32(c));
            StringBuilder outputEncoded = StringBuilderPool2.afym();
            foreach (byte b in inputEncoded)
            {
                outputEncoded.Append(EncodeByte(b));
            }
            string str = outputEncoded.ToString();
            StringBuilderPool2.afyn(outputEncoded);

            return str;
        }
        internal delegate bool CodePointPredicate(int c);

        internal static bool IsControlOrHighChar(int c)
        {
            if (CharClassifier.fgbo(c))
                return true;
            // Anything above 0x7E counts as high, so DEL (0x7F) and every non-ASCII code point are
            // escaped as well as whatever fgbo flags.
            return (c > 0x7E);
        }

        internal static bool IsDelimiterChar(int c)
        {
            if (IsControlOrHighChar(c))
                return true;
            // These characters are what the delimiter check adds on top of IsControlOrHighChar.
            switch (c)
            {
                case (int)' ':
                case (int)'"':
                case (int)'#':
                case (int)'<':
                case (int)'>':
                case (int)'?':
                case (int)'`':
                case (int)'{':
                case (int)'}':
                    return true;
            }
            return false;
        }
        internal static bool IsReservedChar(int c)
        {
            if (IsDelimiterChar(c)) return true;
            // These characters are added to the delimiter set, which makes IsReservedChar the
            // widest of the three predicates.
            switch (c)
            {
                case (int)'/':
                case (int)':':
                case (int)';':
                case (int)'=':
                case (int)'@':
                case (int)'[':
                case (int)'\\':
                case (int)']':
                case (int)'^':
                case (int)'|':
                    return true;
            }
            return false;
        }
    }
