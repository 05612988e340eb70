/// <summary>
/// Maps the two border effects to and from two alternative sets of string names. Converting any
/// other enum value to a name throws NotSupportedException.
/// </summary>
internal sealed class BorderEffectConverter {
    public static string ToName(DraneZo.Annotations.BorderEffect effect) {
        switch (effect) {
        case DraneZo.Annotations.BorderEffect.None:
            return StringTable.gqox(-1695630733);
        case DraneZo.Annotations.BorderEffect.Cloudy:
            return StringTable.gqox(-1695630637);
        default:
            throw new System.NotSupportedException(StringTable.gqox(-1696322399));
        }
    }

    /// <summary>
    /// Gives the alternative spelling of each effect, which ParseName also accepts.
    /// </summary>
    public static string ToAltName(DraneZo.Annotations.BorderEffect effect) {
        switch (effect) {
        case DraneZo.Annotations.BorderEffect.None:
            return StringTable.gqox(-1695754470);
        case DraneZo.Annotations.BorderEffect.Cloudy:
            return StringTable.gqox(-1696324902);
        default:
            throw new System.NotSupportedException(StringTable.gqox(-1696322399));
        }
    }

    /// <summary>
    /// Accepts either name form. Any other input, null included, falls back to None instead of
    /// throwing, unlike the conversions to names.
    /// </summary>
    public static DraneZo.Annotations.BorderEffect ParseName(string name) {
        if ((name == StringTable.gqox(-1695630733)) || (name == StringTable.gqox(-1695754470))) {
            return DraneZo.Annotations.BorderEffect.None;
        }
        if ((name == StringTable.gqox(-1695630637)) || (name == StringTable.gqox(-1696324902))) {
            return DraneZo.Annotations.BorderEffect.Cloudy;
        }
        return DraneZo.Annotations.BorderEffect.None;
    }
}
