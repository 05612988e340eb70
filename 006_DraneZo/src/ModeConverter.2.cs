/*
 * Converts between the five Mode values and their text labels, all taken from StringTable5.
 * ToLabel and both parsers use the same table keys for each mode, so a label produced by ToLabel
 * parses back to its mode. The parsers test the labels in a fixed order and report a miss through
 * their return value instead of throwing.
 */
using System;

internal static class ModeConverter {
    public static string ToLabel(Mode sti) {
        switch (sti) {
            case Mode.First: {
                return StringTable5.Lookup(-844747028);
            }
            case Mode.Second: {
                return StringTable5.Lookup(-844915175);
            }
            case Mode.Third: {
                return StringTable5.Lookup(-844867592);
            }
            case Mode.Fourth: {
                return StringTable5.Lookup(-844701766);
            }
            case Mode.Fifth: {
                return StringTable5.Lookup(-845107758);
            }
        }
        // Reached only for a value outside the five named cases, for example an integer cast to
        // Mode.
        throw new ArgumentException(StringTable5.Lookup(-845015779));
    }

    public static bool TryParseMode(string val, out Mode strType) {
        if (val == StringTable5.Lookup(-844747028)) {
            strType = Mode.First;
            return true;
        }
        if (val == StringTable5.Lookup(-844915175)) {
            strType = Mode.Second;
            return true;
        }
        if (val == StringTable5.Lookup(-844867592)) {
            strType = Mode.Third;
            return true;
        }
        if (val == StringTable5.Lookup(-844701766)) {
            strType = Mode.Fourth;
            return true;
        }
        if (val == StringTable5.Lookup(-845107758)) {
            strType = Mode.Fifth;
            return true;
        }
        // On a miss the out value is still set to Mode.First, so callers must check the return
        // value, not the mode.
        strType = Mode.First;
        return false;
    }

    public static bool TryParseIgnoreCase(string val, out Mode strType) {
        // val must not be null because ToLower is called on it. ToLower uses the current culture,
        // and the lowered text must equal a table label exactly to match.
        string lower = val.ToLower();
        if (lower == StringTable5.Lookup(-844747028)) {
            strType = Mode.First;
            return true;
        }
        if (lower == StringTable5.Lookup(-844915175)) {
            strType = Mode.Second;
            return true;
        }
        if (lower == StringTable5.Lookup(-844867592)) {
            strType = Mode.Third;
            return true;
        }
        if (lower == StringTable5.Lookup(-844701766)) {
            strType = Mode.Fourth;
            return true;
        }
        if (lower == StringTable5.Lookup(-845107758)) {
            strType = Mode.Fifth;
            return true;
        }
        strType = Mode.First;
        return false;
    }
}
