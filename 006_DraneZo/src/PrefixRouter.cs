/*
 * Recognises text that starts with either of two prefixes and registers itself as the parser for
 * both in a shared dictionary. On parse it reads one brace-delimited measure and hands it to
 * Resolver with a flag that tells the prefixes apart. It then sets the current name from the
 * remaining text.
 */
using System;

using System.Collections.Generic;

internal sealed class PrefixRouter : ParserBase2 {
    private static readonly string[] Prefixes;

    static PrefixRouter() {
        string[] array = new string[2];
        array[0] = StringTable5.Lookup(-843776114);
        array[1] = StringTable5.Lookup(-843776112);
        Prefixes = array;
    }

    /// <summary>
    /// Prefixes are tried in array order, and the first match wins. The method returns null when
    /// neither prefix matches.
    /// </summary>
    public static string FindPrefix(string input) {
        foreach (var item in Prefixes) {
            if (input.StartsWith(item)) {
                return item;
            }
        }
        return null;
    }

    public override bool CanParse(string value) {
        return FindPrefix(value) != null;
    }

    /// <summary>
    /// Assumes CanParse returned true. With no matching prefix, num is null and num.Length throws.
    /// </summary>
    public override CommandResult ParseCore(string value) {
        var num = FindPrefix(value);
        value = value.Substring(num.Length);
        // value is passed by ref, so the later TrimBeforeSuffix call sees the string as this
        // extraction leaves it.
        var list = Source.__na2ac1703ff47798cdf3dcf89(ref value, TextUtils.BracketPair.Braces);
        // Zero brace groups and several brace groups both throw, with the matched prefix at the
        // start of the message.
        if (list.Count != 1) {
            throw new ParseException4(num + StringTable5.Lookup(-843776094));
        }
        Resolver.__n46631c44dd9f68e27a5c7c93(TextUtils.ParseMeasure(list[0].Trim()), num.StartsWith(StringTable5.Lookup(-843776112)));
        SetCurrentName(TextUtils.TrimBeforeSuffix(value));
        return null;
    }

    internal override void Load(Dictionary<string, ParserBase2> tokenFactoryList) {
        foreach (var key in Prefixes) {
            // Dictionary.Add throws if either prefix is already registered.
            tokenFactoryList.Add(key, this);
        }
    }
}
