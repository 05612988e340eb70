/*
 * Holds two static readonly dictionaries: one from string names to clv values, and one from clv
 * values back to names.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

    internal static class EnumNameMap
    {
        private static readonly System.Collections.Generic.IDictionary<string, clv> NameToValue;
        private static readonly System.Collections.Generic.IDictionary<clv, string> ValueToName;
    }
