/*
 * Maps AnnotationFlags members to two string forms taken from StringTable5, a name and a label,
 * and parses either form back to the member. FlagsToName covers Default and the ten other members,
 * while FlagsToLabel has no case for Default, so Default has a name but no label. Each method ends
 * in a NotSupportedException with the same looked-up message when its input matches no case, so
 * callers must pass only the listed members or their strings.
 */
using DraneZo;
using DraneZo.Annotations;

internal sealed class AnnotationFlagsConverter {
    /// <summary>
    /// Matches the exact enum value, so only a value equal to a listed member gets a name; anything
    /// else falls through the switch to the exception.
    /// </summary>
    public static string FlagsToName(DraneZo.Annotations.AnnotationFlags a) {
        switch (a) {
        case DraneZo.Annotations.AnnotationFlags.Default:
            return StringTable5.Lookup( -844734412);
        case DraneZo.Annotations.AnnotationFlags.Invisible:
            return StringTable5.Lookup( -844189074);
        case DraneZo.Annotations.AnnotationFlags.Hidden:
            return StringTable5.Lookup( -844189058);
        case DraneZo.Annotations.AnnotationFlags.Print:
            return StringTable5.Lookup( -844189183);
        case DraneZo.Annotations.AnnotationFlags.NoZoom:
            return StringTable5.Lookup( -844189163);
        case DraneZo.Annotations.AnnotationFlags.NoRotate:
            return StringTable5.Lookup( -844189160);
        case DraneZo.Annotations.AnnotationFlags.NoView:
            return StringTable5.Lookup( -844189143);
        case DraneZo.Annotations.AnnotationFlags.ReadOnly:
            return StringTable5.Lookup( -844189124);
        case DraneZo.Annotations.AnnotationFlags.Locked:
            return StringTable5.Lookup( -844188979);
        case DraneZo.Annotations.AnnotationFlags.ToggleNoView:
            return StringTable5.Lookup( -844188976);
        case DraneZo.Annotations.AnnotationFlags.LockedContents:
            return StringTable5.Lookup( -844188947);
        }
        // Reached for any value without a case; the message comes from the same table entry that
        // FlagsToLabel and ParseFlags use.
        throw  new System.NotSupportedException ( StringTable5. Lookup (  -844188936));
    }

    /// <summary>
    /// Returns the second string form for the ten non-Default members; these are the strings
    /// ParseFlags tests alongside each name.
    /// </summary>
    public static string FlagsToLabel(DraneZo.Annotations.AnnotationFlags a) {
        switch (a) {
        case DraneZo.Annotations.AnnotationFlags.Invisible:
            return StringTable5.Lookup( -844189027);
        case DraneZo.Annotations.AnnotationFlags.Hidden:
            return StringTable5.Lookup( -844716053);
        case DraneZo.Annotations.AnnotationFlags.Print:
            return StringTable5.Lookup( -844726744);
        case DraneZo.Annotations.AnnotationFlags.NoZoom:
            return StringTable5.Lookup( -844189011);
        case DraneZo.Annotations.AnnotationFlags.NoRotate:
            return StringTable5.Lookup( -844189008);
        case DraneZo.Annotations.AnnotationFlags.NoView:
            return StringTable5.Lookup( -844188863);
        case DraneZo.Annotations.AnnotationFlags.ReadOnly:
            return StringTable5.Lookup( -844951512);
        case DraneZo.Annotations.AnnotationFlags.Locked:
            return StringTable5.Lookup( -844727346);
        case DraneZo.Annotations.AnnotationFlags.ToggleNoView:
            return StringTable5.Lookup( -844188844);
        case DraneZo.Annotations.AnnotationFlags.LockedContents:
            return StringTable5.Lookup( -844188831);
        }
        // Default lands here, since this switch has no case for it.
        throw  new System.NotSupportedException ( StringTable5. Lookup (  -844188936));
    }

    /// <summary>
    /// Tests the input against each member's name and then its label with case-sensitive ordinal
    /// string equality and returns the first match, so output of FlagsToName or FlagsToLabel maps
    /// back to the member that produced it, as long as the looked-up strings differ.
    /// </summary>
    public static DraneZo.Annotations.AnnotationFlags ParseFlags(string a) {
        // A null input skips every comparison and ends in the NotSupportedException below.
        if (a != null) {
            // Default is tested by name only, in line with FlagsToLabel having no Default case.
            if (a == StringTable5.Lookup( -844734412)) {
                return DraneZo.Annotations.AnnotationFlags.Default;
            }
            if (a == StringTable5.Lookup( -844189074) || a == StringTable5.Lookup( -844189027)) {
                return DraneZo.Annotations.AnnotationFlags.Invisible;
            }
            if (a == StringTable5.Lookup( -844189058) || a == StringTable5.Lookup( -844716053)) {
                return DraneZo.Annotations.AnnotationFlags.Hidden;
            }
            if (a == StringTable5.Lookup( -844189183) || a == StringTable5.Lookup( -844726744)) {
                return DraneZo.Annotations.AnnotationFlags.Print;
            }
            if (a == StringTable5.Lookup( -844189163) || a == StringTable5.Lookup( -844189011)) {
                return DraneZo.Annotations.AnnotationFlags.NoZoom;
            }
            if (a == StringTable5.Lookup( -844189160) || a == StringTable5.Lookup( -844189008)) {
                return DraneZo.Annotations.AnnotationFlags.NoRotate;
            }
            if (a == StringTable5.Lookup( -844189143) || a == StringTable5.Lookup( -844188863)) {
                return DraneZo.Annotations.AnnotationFlags.NoView;
            }
            if (a == StringTable5.Lookup( -844189124) || a == StringTable5.Lookup( -844951512)) {
                return DraneZo.Annotations.AnnotationFlags.ReadOnly;
            }
            if (a == StringTable5.Lookup( -844188979) || a == StringTable5.Lookup( -844727346)) {
                return DraneZo.Annotations.AnnotationFlags.Locked;
            }
            if (a == StringTable5.Lookup( -844188976) || a == StringTable5.Lookup( -844188844)) {
                return DraneZo.Annotations.AnnotationFlags.ToggleNoView;
            }
            if (a == StringTable5.Lookup( -844188947) || a == StringTable5.Lookup( -844188831)) {
                return DraneZo.Annotations.AnnotationFlags.LockedContents;
            }
        }
        throw new System.NotSupportedException(StringTable5.Lookup(-844188936));
    }
}
