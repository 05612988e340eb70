/*
 * Maps a token held in a StringBuilder to a resource string by its first character,
 * case-sensitively. Some letters accept only the bare one-character token, or one exact
 * two-character token such as "CS", "ID" or "RG", and return a fixed StringResources entry. Other
 * letters hand the whole builder to a dedicated resolver and return its result. Anything unmatched
 * returns String.Empty, which is also the answer for an empty builder.
 */
using System;
using System.Text;

internal static class SignatureTokenReader
{
    public static String ReadSignature(StringBuilder sb)
    {
        // An empty builder is checked first because sb[0] below would otherwise throw.
        if (sb.Length == 0)
            return String.Empty;

        // Case matters: 'B' and 'b', 'D' and 'd', 'S' and 's' reach different resolvers.
        switch (sb[0])
        {
            case '\"':
                // Quote characters map to a resource only when they stand alone; a longer token
                // starting with a quote breaks out to String.Empty.
                if (sb.Length == 1)
                    return StringResources.StringResource60;
                break;
            case '\'':
                if (sb.Length == 1)
                    return StringResources.StringResource61;
                break;
            case 'B':
                // Delegating cases return the resolver's answer directly, and the resolver
                // receives the full builder, first character included.
                return UnitCodes.ParseUnitCode(sb);
            case 'C':
                // Only the exact token "CS" matches; "C" alone or "CSX" ends as String.Empty.
                if (sb.Length == 2 && sb[1] == 'S')
                    return StringResources.eguc;
                break;
            case 'D':
                return SuffixResolver.ResolveSuffix(sb);
            case 'E':
                return CodeMapper.MapCode(sb);
            case 'F':
                // Single-letter tokens like this one need length 1: "F" gives StringResource48,
                // while "FX" breaks out and returns String.Empty.
                if (sb.Length == 1)
                    return StringResources.StringResource48;
                break;
            case 'G':
                if (sb.Length == 1)
                    return StringResources.egue;
                break;
            case 'I':
                if (sb.Length == 2 && sb[1] == 'D')
                    return StringResources.StringResource30;
                break;
            case 'J':
                if (sb.Length == 1)
                    return StringResources.StringResource22;
                break;
            case 'K':
                if (sb.Length == 1)
                    return StringResources.egug;
                break;
            case 'M':
                return PrefixParser.ParsePrefix(sb);
            case 'Q':
                if (sb.Length == 1)
                    return StringResources.StringResource25;
                break;
            case 'R':
                if (sb.Length == 2 && sb[1] == 'G')
                    return StringResources.StringResource10;
                break;
            case 'S':
                return CodeClassifier.ClassifyCode(sb);
            case 'T':
                return PdfOperatorResolver.GetOperatorName(sb);
            case 'W':
                return WildcardResolver.ResolveSpecifier(sb);
            case 'b':
                return WildcardHelper.ClassifyWildcard(sb);
            case 'c':
                return SuffixResolver2.GetSuffix(sb);
            case 'd':
                return LabelResolver.ResolveLabel(sb);
            case 'f':
                return WildcardParser.ParseWildcard(sb);
            case 'g':
                return UnitSuffixFormatter.GetUnitSuffix(sb);
            case 'h':
                if (sb.Length == 1)
                    return StringResources.StringResource37;
                break;
            case 'i':
                if (sb.Length == 1)
                    return StringResources.egus;
                break;
            case 'j':
                if (sb.Length == 1)
                    return StringResources.egut;
                break;
            case 'k':
                if (sb.Length == 1)
                    return StringResources.StringResource07;
                break;
            case 'l':
                if (sb.Length == 1)
                    return StringResources.StringResource38;
                break;
            case 'm':
                if (sb.Length == 1)
                    return StringResources.StringResource39;
                break;
            case 'n':
                if (sb.Length == 1)
                    return StringResources.StringResource50;
                break;
            case 'q':
                if (sb.Length == 1)
                    return StringResources.StringResource24;
                break;
            case 'r':
                return FilterNames.GetFilterName(sb);
            case 's':
                return NameSuffixParser.ParseSuffix(sb);
            case 'v':
                if (sb.Length == 1)
                    return StringResources.StringResource41;
                break;
            case 'w':
                if (sb.Length == 1)
                    return StringResources.StringResource27;
                break;
            case 'y':
                if (sb.Length == 1)
                    return StringResources.StringResource42;
                break;
        }
        // Reached by every break, by a first character with no case such as 'A' or 'x', and by a
        // token whose length or second character did not match.
        return String.Empty;
    }
}
