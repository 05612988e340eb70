/*
 * Maps each ObjectKind3 value to one name string and parses names back to kinds. ToName returns a
 * single string per kind. FromName also accepts extra strings for several kinds, so reading is
 * more lenient than writing. Each string ToName returns is the first one FromName tests for the
 * same kind, so converting a kind to a name and back gives the original kind. Both directions
 * throw ArgumentOutOfRangeException when nothing matches.
 */
using System;

internal sealed class FilterKindNames
{
    public static string ToName(ObjectKind3 kind)
    {
        switch (kind)
        {
            case ObjectKind3.None:
                return StringDecoder2.GetString(1580497591);
            case ObjectKind3.Lzw:
                return StringDecoder2.GetString(1580223906);
            case ObjectKind3.Flate:
                return StringDecoder2.GetString(1580223922);
            case ObjectKind3.AsciiHex:
                return StringDecoder2.GetString(1580223883);
            case ObjectKind3.Ascii85:
                return StringDecoder2.GetString(1580223894);
            case ObjectKind3.CcittFax:
                return StringDecoder2.GetString(1580223594);
            case ObjectKind3.RunLength:
                return StringDecoder2.GetString(1580223580);
            case ObjectKind3.Jbig2:
                return StringDecoder2.GetString(1581141102);
            case ObjectKind3.Dct:
                return StringDecoder2.GetString(1580223601);
            case ObjectKind3.Jpx:
                return StringDecoder2.GetString(1581160553);
            case ObjectKind3.Crypt:
                return StringDecoder2.GetString(1581141112);
            case ObjectKind3.Custom:
                return StringDecoder2.GetString(1581141004);
            // Reached by any value not listed in the cases above, for example an arbitrary integer
            // cast to ObjectKind3. Such a value has no name, so the method throws instead of
            // returning a fallback.
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581141020));
        }
    }

    public static ObjectKind3 FromName(string name)
    {
        // A null name skips every comparison and falls through to the throw at the end, the same
        // as an unrecognised name.
        if (name != null)
        {
            // String equality here is ordinal and case-sensitive, so a name that differs only in
            // letter case does not match. Lzw, Flate, AsciiHex, Ascii85, CcittFax, RunLength and
            // Dct also accept extra strings that ToName never returns, and AsciiHex accepts three.
            if (name == StringDecoder2.GetString(1580497591))
                return ObjectKind3.None;
            if (name == StringDecoder2.GetString(1580223906) || name == StringDecoder2.GetString(1581179820))
                return ObjectKind3.Lzw;
            if (name == StringDecoder2.GetString(1580223922) || name == StringDecoder2.GetString(1581179858))
                return ObjectKind3.Flate;
            if (name == StringDecoder2.GetString(1580223883) || name == StringDecoder2.GetString(1581179776) || name == StringDecoder2.GetString(1581141052))
                return ObjectKind3.AsciiHex;
            if (name == StringDecoder2.GetString(1580223894) || name == StringDecoder2.GetString(1581179802))
                return ObjectKind3.Ascii85;
            if (name == StringDecoder2.GetString(1580223594) || name == StringDecoder2.GetString(1581179814))
                return ObjectKind3.CcittFax;
            if (name == StringDecoder2.GetString(1580223580) || name == StringDecoder2.GetString(1581208927))
                return ObjectKind3.RunLength;
            if (name == StringDecoder2.GetString(1581141102))
                return ObjectKind3.Jbig2;
            if (name == StringDecoder2.GetString(1580223601) || name == StringDecoder2.GetString(1580207639))
                return ObjectKind3.Dct;
            if (name == StringDecoder2.GetString(1581160553))
                return ObjectKind3.Jpx;
            if (name == StringDecoder2.GetString(1581141112))
                return ObjectKind3.Crypt;
            if (name == StringDecoder2.GetString(1581141004))
                return ObjectKind3.Custom;
        }
        throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581141020));
    }
}
