/*
 * Maps an operator buffer to a name resource by looking only at its second character; the first
 * character is never examined. Matching is case-sensitive, so 'd' and 'D', and 'j' and 'J', give
 * different names. A buffer of length 2 ending in 'm' returns StringResource59. Any other length,
 * or a second character outside the thirteen listed, returns String.Empty.
 */
using System;
using System.Text;
using DraneZo.Operators;

internal static class PdfOperatorResolver {
    public static String GetOperatorName(StringBuilder a) {
        if (a.Length == 2) {
            switch (a[1]) {
                case '*': return StringResources.StringResource56;
                case 'c': return StringResources.StringResource64;
                case 'd': return StringResources.StringResource57;
                case 'D': return StringResources.StringResource58;
                case 'f': return StringResources.StringResource65;
                case 'J': return StringResources.StringResource63;
                case 'j': return StringResources.StringResource62;
                case 'L': return StringResources.StringResource66;
                case 'm': return StringResources.StringResource59;
                case 'r': return StringResources.StringResource67;
                case 's': return StringResources.StringResource68;
                case 'w': return StringResources.StringResource69;
                case 'z': return StringResources.StringResource70;
            }
        }

        return String.Empty;
    }
}
