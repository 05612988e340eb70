/*
 * Cuts a string to the trimmed text after its first colon, or trims it whole when there is no
 * colon.
 */
using System;

namespace Aspose.Cells
{
    internal sealed class TrimCharacters
    {
        internal static readonly char[] Delimiters = new char[] { '\'', '=', '"' };

        public static string ExtractValue(string text)
        {
            return text.Substring(text.IndexOf(':') + 1).Trim();
        }
    }
}
