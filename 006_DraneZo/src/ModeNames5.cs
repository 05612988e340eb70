/*
 * Converts ColorValue2 values to and from text. ToText and TryParse share one set of three decoded
 * strings, so TryParse accepts exactly what ToText produces. TryParseIgnoreCase lowercases its
 * input and tests it against a separate set of three decoded strings. Both parsers report failure
 * by returning false with Forward as the out value.
 */
using System;
internal static class ModeNames5 {
        public static String ToText (ColorValue2 value) {
                switch (value) {
                case ColorValue2.Forward:
                        return StringDecoder2.GetString (1580714667);
                case ColorValue2.Backward:
                        return StringDecoder2.GetString (1580665426);
                case ColorValue2.Auto:
                        return StringDecoder2.GetString (1580467904);
                default:
                        // Any value other than the three named members, such as an integer cast to
                        // the enum, throws ArgumentException.
                        throw new ArgumentException (StringDecoder2.GetString (1580446610));
                }
        }
        public static bool TryParse (String text, out ColorValue2 value) {
                if (text == StringDecoder2.GetString (1580714667)) {
                        value = ColorValue2.Forward;
                        return true;
                }
                if (text == StringDecoder2.GetString (1580665426)) {
                        value = ColorValue2.Backward;
                        return true;
                }
                if (text == StringDecoder2.GetString (1580467904)) {
                        value = ColorValue2.Auto;
                        return true;
                }
                // Forward is also the value written on failure, so callers must test the return
                // value to tell a match from a miss.
                value = ColorValue2.Forward;
                return false;
        }
        public static bool TryParseIgnoreCase (String text, out ColorValue2 value) {
                // ToLower uses the current culture, and a null text throws NullReferenceException
                // here before any comparison.
                String lower = text.ToLower ();
                if (lower == StringDecoder2.GetString (1580671978)) {
                        value = ColorValue2.Forward;
                        return true;
                }
                if (lower == StringDecoder2.GetString (1580697696)) {
                        value = ColorValue2.Backward;
                        return true;
                }
                if (lower == StringDecoder2.GetString (1580669411)) {
                        value = ColorValue2.Auto;
                        return true;
                }
                value = ColorValue2.Forward;
                return false;
        }
}
