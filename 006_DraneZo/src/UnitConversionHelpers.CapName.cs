internal static partial class UnitConversionHelpers {
    /// <summary>
    /// Returns the string-table name for a cap type; Round uses the same entry as the Round line
    /// join.
    /// </summary>
    internal static string GetCapName(LineCapType capType) {
        string name;
        switch (capType) {
        case LineCapType.Flat: {
                name = StringTable5.Lookup(-845079308);
                break;
            }
        case LineCapType.Round: {
                name = StringTable5.Lookup(-844913367);
                break;
            }
        case LineCapType.Square: {
                name = StringTable5.Lookup(-845079303);
                break;
            }
        default: {
                // Unknown values get the same string as Square.
                name = StringTable5.Lookup(-845079303);
                break;
            }
        }
        return name;
    }
}
