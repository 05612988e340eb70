/// <summary>
/// Takes the first two characters of a string, lower-cases them with the invariant culture and
/// checks them against a fixed set of entries read from StringTable. GetValidPrefix returns the
/// lower-cased pair when it matches one entry and null otherwise, so null covers both input that is
/// too short and a pair that is not listed. GetDefaultPrefix only forwards to GetValidPrefix. The
/// class holds no fields and keeps no state between calls, so calls need no set order.
/// </summary>
internal static class PrefixValidator
{
    public static string GetDefaultPrefix(string value)
    {
        // The value parameter is not forwarded. The literal null goes to GetValidPrefix, whose
        // first check returns null for a null argument, so this method returns null whatever it
        // receives.
        return GetValidPrefix(null);
    }

    /// <summary>
    /// Callers get either a two-character lower-case string or null. Trailing characters past the
    /// second are ignored, so "Abcdef" and "AB" are judged only on "ab".
    /// </summary>
    public static string GetValidPrefix(string value)
    {
        // Guards the Substring call below, which would throw for a string shorter than two
        // characters. Null, empty and one-character input such as "a" all return null here,
        // without any lookup or exception.
        if (value == null || value.Length < 2)
        {
            return null;
        }
        // ToLowerInvariant ignores the current culture, so the pair compared below is the invariant
        // lower-case form. For example, "AbCdef" becomes "ab". Input in any letter case reaches the same
        // comparison.
        string text = value.Substring(0, 2).ToLowerInvariant();
        // The == operator on strings compares values ordinally, so a table entry matches only if
        // it is exactly the lower-cased pair. An entry holding upper-case letters or a different
        // length could never match. The || chain short-circuits, so the lookups stop at the first
        // entry that matches. An input whose pair matches no entry runs through every lookup
        // before falling through.
        if (text == StringTable.GetString(515939055) || text == StringTable.GetString(515938963) || text == StringTable.GetString(515939014) || text == StringTable.GetString(515938615) || text == StringTable.GetString(515938561) || text == StringTable.GetString(515938673) || text == StringTable.GetString(515938635) || text == StringTable.GetString(515938720) || text == StringTable.GetString(515938745) || text == StringTable.GetString(515938393) || text == StringTable.GetString(515938329) || text == StringTable.GetString(515938342) || text == StringTable.GetString(515938367) || text == StringTable.GetString(515938803) || text == StringTable.GetString(515944183) || text == StringTable.GetString(516018692) || text == StringTable.GetString(515938441) || text == StringTable.GetString(515938054) || text == StringTable.GetString(516028094) || text == StringTable.GetString(515943887) || text == StringTable.GetString(515938172) || text == StringTable.GetString(515938024) || text == StringTable.GetString(515938764) || text == StringTable.GetString(515937987) || text == StringTable.GetString(515978745) || text == StringTable.GetString(515938185) || text == StringTable.GetString(515944430) || text == StringTable.GetString(515938273) || text == StringTable.GetString(515938707) || text == StringTable.GetString(515938253) || text == StringTable.GetString(516002834) || text == StringTable.GetString(515938260) || text == StringTable.GetString(515974413) || text == StringTable.GetString(515937794) || text == StringTable.GetString(515937819) || text == StringTable.GetString(515937403) || text == StringTable.GetString(515937955) || text == StringTable.GetString(515937860) || text == StringTable.GetString(515937585) || text == StringTable.GetString(515937545) || text == StringTable.GetString(515937636) || text == StringTable.GetString(515937697) || text == StringTable.GetString(515938078) || text == StringTable.GetString(515937720) || text == StringTable.GetString(515938585) || text == StringTable.GetString(515937755) || text == StringTable.GetString(515937328) || text == StringTable.GetString(515937376) || text == StringTable.GetString(516014843) || text == StringTable.GetString(515937762) || text == StringTable.GetString(516003026) || text == StringTable.GetString(515937622) || text == StringTable.GetString(515937445) || text == StringTable.GetString(515943452) || text == StringTable.GetString(516813284) || text == StringTable.GetString(515937950) || text == StringTable.GetString(515937483) || text == StringTable.GetString(515938008) || text == StringTable.GetString(515938480) || text == StringTable.GetString(515937430) || text == StringTable.GetString(515937101) || text == StringTable.GetString(515937521) || text == StringTable.GetString(515937190) || text == StringTable.GetString(515937024) || text == StringTable.GetString(515937161) || text == StringTable.GetString(515936810) || text == StringTable.GetString(515937214) || text == StringTable.GetString(515936768) || text == StringTable.GetString(515937256) || text == StringTable.GetString(515936894) || text == StringTable.GetString(515936916) || text == StringTable.GetString(515936870) || text == StringTable.GetString(515936928) || text == StringTable.GetString(515936987) || text == StringTable.GetString(515936964) || text == StringTable.GetString(515937005) || text == StringTable.GetString(515936841) || text == StringTable.GetString(515936953) || text == StringTable.GetString(515938418) || text == StringTable.GetString(515936546) || text == StringTable.GetString(515936572) || text == StringTable.GetString(515938138) || text == StringTable.GetString(515936531) || text == StringTable.GetString(515936620) || text == StringTable.GetString(515936676) || text == StringTable.GetString(515936583) || text == StringTable.GetString(515936726) || text == StringTable.GetString(515936750) || text == StringTable.GetString(515936660) || text == StringTable.GetString(516002356) || text == StringTable.GetString(515936303) || text == StringTable.GetString(515936257) || text == StringTable.GetString(515937121) || text == StringTable.GetString(515936281) || text == StringTable.GetString(515936370) || text == StringTable.GetString(515937079) || text == StringTable.GetString(515936393) || text == StringTable.GetString(515944218) || text == StringTable.GetString(515936433) || text == StringTable.GetString(515936452) || text == StringTable.GetString(515944305) || text == StringTable.GetString(515944356) || text == StringTable.GetString(515944379) || text == StringTable.GetString(515936423) || text == StringTable.GetString(515944192) || text == StringTable.GetString(515944341) || text == StringTable.GetString(515939038) || text == StringTable.GetString(515936482) || text == StringTable.GetString(515944266) || text == StringTable.GetString(515936477) || text == StringTable.GetString(515944389) || text == StringTable.GetString(515943995) || text == StringTable.GetString(515943970) || text == StringTable.GetString(515944029) || text == StringTable.GetString(515944066) || text == StringTable.GetString(515944050) || text == StringTable.GetString(515944094) || text == StringTable.GetString(515944143) || text == StringTable.GetString(515943691) || text == StringTable.GetString(515944039) || text == StringTable.GetString(515944245) || text == StringTable.GetString(515944150) || text == StringTable.GetString(515976026) || text == StringTable.GetString(515943712) || text == StringTable.GetString(515944104) || text == StringTable.GetString(515943704) || text == StringTable.GetString(515943753) || text == StringTable.GetString(515943845) || text == StringTable.GetString(515943856) || text == StringTable.GetString(515943834) || text == StringTable.GetString(515943924) || text == StringTable.GetString(515943898) || text == StringTable.GetString(515943477) || text == StringTable.GetString(515943542) || text == StringTable.GetString(515938506) || text == StringTable.GetString(515943490))
        {
            // Returns the lower-cased copy, not a slice of the caller's string. An input starting
            // with "XY" would come back as "xy" if "xy" were listed, so callers always receive the
            // normalised form.
            return text;
        }
        // An unlisted pair gives the same null as the length guard above. A caller cannot tell
        // "too short" apart from "not recognised" by the return value alone.
        return null;
    }
}
