/*
 * Builds five label strings, each by joining three StringTable5 lookups and decoding the joined
 * text from Base64 as UTF-8.
 */
using System;
using System.Drawing.Imaging;

#nullable enable
#pragma warning disable 1591
#pragma warning disable 419

internal sealed class CultureHolder2 {
    public static readonly System.Globalization.CultureInfo Culture;
    public static readonly int[] Indices;

    /// <summary>
    /// The getters differ only in the table keys they pass. The second, third and fifth share their
    /// first key, so those labels share their leading fragment.
    /// </summary>
    internal sealed class LabelText {
        public static string GetFirstLabel() {
            return CultureHolder2.LabelText.DecodeParts(new string[] { StringTable5.Lookup(-843618759), StringTable5.Lookup(-843618601), StringTable5.Lookup(-843618591) });
        }

        public static string GetSecondLabel() {
            return CultureHolder2.LabelText.DecodeParts(new string[] { StringTable5.Lookup(-843618576), StringTable5.Lookup(-843618673), StringTable5.Lookup(-843618660) });
        }

        public static string GetThirdLabel() {
            return CultureHolder2.LabelText.DecodeParts(new string[] { StringTable5.Lookup(-843618576), StringTable5.Lookup(-843618633), StringTable5.Lookup(-843618489) });
        }

        public static string GetFourthLabel() {
            return CultureHolder2.LabelText.DecodeParts(new string[] { StringTable5.Lookup(-843618473), StringTable5.Lookup(-843618457), StringTable5.Lookup(-843618443) });
        }

        public static string GetFifthLabel() {
            return CultureHolder2.LabelText.DecodeParts(new string[] { StringTable5.Lookup(-843618576), StringTable5.Lookup(-843618554), StringTable5.Lookup(-843618543) });
        }

        private static string DecodeParts(string[] a) {
            // Decoding runs after concatenation, so a single fragment need not be valid Base64 on
            // its own. The joined string must be, or Convert.FromBase64String throws
            // FormatException.
            string decoded = new System.Text.UTF8Encoding().GetString(Convert.FromBase64String(string.Concat(a)));
            return decoded;
        }
    }
}
