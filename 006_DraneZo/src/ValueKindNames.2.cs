/// <summary>
/// Maps each klb.klc signature algorithm kind to a text name and back. ToName and TryParse use the
/// same lookup strings for thirteen kinds, so those names round-trip. RSASSA_PSS gets no name from
/// ToName, but TryParse accepts its own string for it. TryParseIgnoreCase lowercases its input and
/// compares it against lookups with different keys.
/// </summary>
internal static class ValueKindNames
{
    public static string ToName(klb.klc kind)
    {
        switch (kind)
        {
            case klb.klc.RSA_SHA1: return StringTable5.Lookup(-845098046);
            case klb.klc.RSA_SHA256: return StringTable5.Lookup(-845098031);
            case klb.klc.RSA_SHA384: return StringTable5.Lookup(-845098014);
            case klb.klc.RSA_SHA512: return StringTable5.Lookup(-845097996);
            case klb.klc.DSA_SHA1: return StringTable5.Lookup(-845098107);
            case klb.klc.DSA_SHA256: return StringTable5.Lookup(-845098089);
            case klb.klc.ECDSA_SHA1: return StringTable5.Lookup(-845098073);
            case klb.klc.ECDSA_SHA256: return StringTable5.Lookup(-845098057);
            case klb.klc.ECDSA_SHA384: return StringTable5.Lookup(-845095865);
            case klb.klc.ECDSA_SHA512: return StringTable5.Lookup(-845095849);
            case klb.klc.GOST_3410_2012_256: return StringTable5.Lookup(-845095846);
            case klb.klc.GOST_3410_2012_512: return StringTable5.Lookup(-845095827);
            case klb.klc.GOST_3410_2001: return StringTable5.Lookup(-845095824);
            // RSASSA_PSS returns null rather than a name, so callers must handle a null result.
            case klb.klc.RSASSA_PSS: return null;
        }
        // Any value not listed, such as an integer cast to the enum, throws ArgumentException.
        throw new System.ArgumentException(StringTable5.Lookup(-845015779));
    }
    public static bool TryParse(string value, out klb.klc kind)
    {
        // The comparisons use string ==, which is exact and ordinal, so a name that differs only
        // in case does not match here.
        if (value == StringTable5.Lookup(-845098046)) { kind = klb.klc.RSA_SHA1; return true; }
        if (value == StringTable5.Lookup(-845098031)) { kind = klb.klc.RSA_SHA256; return true; }
        if (value == StringTable5.Lookup(-845098014)) { kind = klb.klc.RSA_SHA384; return true; }
        if (value == StringTable5.Lookup(-845097996)) { kind = klb.klc.RSA_SHA512; return true; }
        if (value == StringTable5.Lookup(-845098107)) { kind = klb.klc.DSA_SHA1; return true; }
        if (value == StringTable5.Lookup(-845098089)) { kind = klb.klc.DSA_SHA256; return true; }
        if (value == StringTable5.Lookup(-845098073)) { kind = klb.klc.ECDSA_SHA1; return true; }
        if (value == StringTable5.Lookup(-845098057)) { kind = klb.klc.ECDSA_SHA256; return true; }
        if (value == StringTable5.Lookup(-845095865)) { kind = klb.klc.ECDSA_SHA384; return true; }
        if (value == StringTable5.Lookup(-845095849)) { kind = klb.klc.ECDSA_SHA512; return true; }
        if (value == StringTable5.Lookup(-845095846)) { kind = klb.klc.GOST_3410_2012_256; return true; }
        if (value == StringTable5.Lookup(-845095827)) { kind = klb.klc.GOST_3410_2012_512; return true; }
        if (value == StringTable5.Lookup(-845095824)) { kind = klb.klc.GOST_3410_2001; return true; }
        if (value == StringTable5.Lookup(-844714411)) { kind = klb.klc.RSASSA_PSS; return true; }

        // On a miss, kind is still set to RSA_SHA1, so only the returned false tells the caller
        // that nothing matched.
        kind = klb.klc.RSA_SHA1;
        return false;
    }
    public static bool TryParseIgnoreCase(string value, out klb.klc kind)
    {
        // ToLower uses the current culture, and a null value throws here before any comparison is
        // made.
        string text = value.ToLower();
        // These lookups use keys that differ from those in TryParse, except for RSASSA_PSS, which
        // shares its lookup with TryParse.
        if (text == StringTable5.Lookup(-845095933)) { kind = klb.klc.RSA_SHA1; return true; }
        if (text == StringTable5.Lookup(-845095918)) { kind = klb.klc.RSA_SHA256; return true; }
        if (text == StringTable5.Lookup(-845095884)) { kind = klb.klc.RSA_SHA384; return true; }
        if (text == StringTable5.Lookup(-845095901)) { kind = klb.klc.RSA_SHA512; return true; }
        if (text == StringTable5.Lookup(-845095738)) { kind = klb.klc.DSA_SHA1; return true; }
        if (text == StringTable5.Lookup(-845095736)) { kind = klb.klc.DSA_SHA256; return true; }
        if (text == StringTable5.Lookup(-845095704)) { kind = klb.klc.ECDSA_SHA1; return true; }
        if (text == StringTable5.Lookup(-845095720)) { kind = klb.klc.ECDSA_SHA256; return true; }
        if (text == StringTable5.Lookup(-845095688)) { kind = klb.klc.ECDSA_SHA384; return true; }
        if (text == StringTable5.Lookup(-845095800)) { kind = klb.klc.ECDSA_SHA512; return true; }
        if (text == StringTable5.Lookup(-845095781)) { kind = klb.klc.GOST_3410_2012_256; return true; }
        if (text == StringTable5.Lookup(-845095762)) { kind = klb.klc.GOST_3410_2012_512; return true; }
        if (text == StringTable5.Lookup(-845095759)) { kind = klb.klc.GOST_3410_2001; return true; }
        if (text == StringTable5.Lookup(-844714411)) { kind = klb.klc.RSASSA_PSS; return true; }

        // As in TryParse, a miss leaves kind as RSA_SHA1 and returns false.
        kind = klb.klc.RSA_SHA1;
        return false;
    }
}
