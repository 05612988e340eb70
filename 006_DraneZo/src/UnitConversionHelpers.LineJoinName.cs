internal static partial class UnitConversionHelpers {
    /// <summary>
    /// Returns the string-table name for a line join; Round shares its entry with the Round cap.
    /// </summary>
    internal static string GetLineJoinName(LineJoinType joinType) {
        string name;
        switch (joinType) {
        case LineJoinType.Bevel: {
                name = StringTable5.Lookup(-845079332);
                break;
            }
        case LineJoinType.Miter: {
                name = StringTable5.Lookup(-845079328);
                break;
            }
        case LineJoinType.Round: {
                name = StringTable5.Lookup(-844913367);
                break;
            }
        default: {
                // Unknown values fall back to Bevel's string.
                name = StringTable5.Lookup(-845079332);
                break;
            }
        }
        return name;
    }
}
