/*
 * Converts between the four SoundEncoding values and their string names. Each value has a primary
 * name from ToPdfName and an alternate name from ToAlternateName, and all names come from
 * StringTable5.
 */
using System;
using DraneZo.Annotations;

internal sealed class SoundEncodingConverter
{
    public static string ToPdfName(SoundEncoding encoding)
    {
        switch (encoding)
        {
            case SoundEncoding.Raw:
                return StringTable5.Lookup(-844179408);
            case SoundEncoding.Signed:
                return StringTable5.Lookup(-844179258);
            case SoundEncoding.MuLaw:
                return StringTable5.Lookup(-844179255);
            case SoundEncoding.ALaw:
                return StringTable5.Lookup(-844179235);
            default:
                // Values outside the four cases throw NotSupportedException instead of returning a
                // name.
                throw new NotSupportedException(StringTable5.Lookup(-844188936));
        }
    }
    public static string ToAlternateName(SoundEncoding encoding)
    {
        switch (encoding)
        {
            case SoundEncoding.Raw:
                return StringTable5.Lookup(-844185633);
            case SoundEncoding.Signed:
                return StringTable5.Lookup(-844179230);
            case SoundEncoding.MuLaw:
                return StringTable5.Lookup(-844179211);
            case SoundEncoding.ALaw:
                return StringTable5.Lookup(-844179207);
            default:
                throw new NotSupportedException(StringTable5.Lookup(-844188936));
        }
    }
    public static SoundEncoding ParseEncoding(string name)
    {
        if (name != null)
        {
            // Either name of a value is accepted here, so the output of both methods parses back
            // to the same value.
            if (name == StringTable5.Lookup(-844179408) || name == StringTable5.Lookup(-844185633))
            {
                return SoundEncoding.Raw;
            }
            if (name == StringTable5.Lookup(-844179258) || name == StringTable5.Lookup(-844179230))
            {
                return SoundEncoding.Signed;
            }
            if (name == StringTable5.Lookup(-844179255) || name == StringTable5.Lookup(-844179211))
            {
                return SoundEncoding.MuLaw;
            }
            if (name == StringTable5.Lookup(-844179235) || name == StringTable5.Lookup(-844179207))
            {
                return SoundEncoding.ALaw;
            }
        }
        // Null and unrecognised names fall back to Raw, so parsing never fails, and a caller
        // cannot tell an unknown name from a real Raw name.
        return SoundEncoding.Raw;
    }
}
