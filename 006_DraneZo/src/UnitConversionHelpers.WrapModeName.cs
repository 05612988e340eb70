internal static partial class UnitConversionHelpers {
    /// <summary>
    /// Returns the string-table name for each tile mode, the counterpart of ConvertToWrapMode, but
    /// an unknown mode yields a name instead of an exception.
    /// </summary>
    internal static string GetWrapModeName(PatternTileMode mode) {
        string name;
        switch (mode) {
        case PatternTileMode.Clamp: {
                name = StringTable5.Lookup(-844767642);
                break;
            }
        case PatternTileMode.Tile: {
                name = StringTable5.Lookup(-845079412);
                break;
            }
        case PatternTileMode.TileFlipX: {
                name = StringTable5.Lookup(-845079407);
                break;
            }
        case PatternTileMode.TileFlipY: {
                name = StringTable5.Lookup(-845079387);
                break;
            }
        case PatternTileMode.TileFlipXY: {
                name = StringTable5.Lookup(-845079383);
                break;
            }
        default: {
                // Unknown values get the same string as Clamp.
                name = StringTable5.Lookup(-844767642);
                break;
            }
        }
        return name;
    }
}
