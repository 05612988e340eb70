/// <summary>
/// Translates integer codes into values of the Aspose.Pcl.Font enums, and font vendors back into
/// integer codes, through private static dictionaries that the static constructor fills once before
/// any lookup. Each To method checks its dictionary and returns a fixed default member when the
/// code is absent, so an unknown code never throws. Some tables are keyed by a member's own numeric
/// value, others by a code that a helper class computes per member. The dictionaries are written
/// only during static construction and are only read after that.
/// </summary>
internal sealed class FontEnumMapper {
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.AppearanceWidth> appearanceWidths;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.CharacterClass> characterClasses;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontOrientation> orientations;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontPlacement> placements;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontStructure> structures;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontType> fontTypes;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontVendor> vendors;
    /// <summary>
    /// The only table keyed by enum. It is filled by hand below, not from FontVendorKeys, so it is
    /// independent of the vendors table, and a round trip through ToFontVendor and VendorToCode
    /// need not return the starting code.
    /// </summary>
    private static System.Collections.Generic.Dictionary<Aspose.Pcl.Font.FontVendor, int> vendorCodes;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.Posture> postures;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.Quality> qualities;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.SerifStyle> serifStyles;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.StrokeWeight> strokeWeights;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.SymbolSet> symbolSets;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.WidthType> widthTypes;
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.SoftFontHeaderFormat> headerFormats;
    /// <summary>
    /// Runs once, before the first use of any lookup method. Tables filled with plain Add throw
    /// ArgumentException on a repeated key, which would surface as TypeInitializationException and
    /// leave the whole class unusable; only the three tables guarded by ContainsKey tolerate
    /// repeats.
    /// </summary>
    static FontEnumMapper() {
        appearanceWidths = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.AppearanceWidth>();
        characterClasses = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.CharacterClass>();
        orientations = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontOrientation>();
        placements = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontPlacement>();
        structures = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontStructure>();
        fontTypes = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontType>();
        vendors = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.FontVendor>();
        vendorCodes = new System.Collections.Generic.Dictionary<Aspose.Pcl.Font.FontVendor, int>();
        postures = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.Posture>();
        qualities = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.Quality>();
        serifStyles = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.SerifStyle>();
        strokeWeights = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.StrokeWeight>();
        symbolSets = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.SymbolSet>();
        widthTypes = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.WidthType>();
        headerFormats = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Font.SoftFontHeaderFormat>();
        // Keyed by the member's underlying int value, so a lookup here amounts to a cast that is
        // checked against the defined members.
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.AppearanceWidth))) {
            appearanceWidths.Add(value, (Aspose.Pcl.Font.AppearanceWidth)value);
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.CharacterClass))) {
            // Several members may share a code from CharacterClassKeys.fjct. The ContainsKey test
            // keeps the first member in Enum.GetValues order, which is sorted by the unsigned
            // magnitude of the underlying value, and drops the rest.
            int code = CharacterClassKeys.fjct((Aspose.Pcl.Font.CharacterClass)value);
            if (!characterClasses.ContainsKey(code)) {
                characterClasses.Add(code, (Aspose.Pcl.Font.CharacterClass)value);
            }
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.FontOrientation))) {
            orientations.Add(value, (Aspose.Pcl.Font.FontOrientation)value);
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.FontPlacement))) {
            // Keyed by the code from FontPlacementKeys.dafj rather than by the enum value, and
            // inserted with Add, so those codes must be distinct across members.
            placements.Add(FontPlacementKeys.dafj((Aspose.Pcl.Font.FontPlacement)value), (Aspose.Pcl.Font.FontPlacement)value);
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.FontStructure))) {
            structures.Add(value, (Aspose.Pcl.Font.FontStructure)value);
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.FontType))) {
            fontTypes.Add(FontTypeKeys.haeq((Aspose.Pcl.Font.FontType)value), (Aspose.Pcl.Font.FontType)value);
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.FontVendor))) {
            vendors.Add(FontVendorKeys.fmbg((Aspose.Pcl.Font.FontVendor)value), (Aspose.Pcl.Font.FontVendor)value);
        }
        // Only these six vendors get a code: steps of 4096 up to ADOBE at 20480, then 28672, with
        // 24576 unused. Every other vendor, RESERVED included, takes the fallback in VendorToCode.
        vendorCodes[Aspose.Pcl.Font.FontVendor.AGFA] = 4096;
        vendorCodes[Aspose.Pcl.Font.FontVendor.BITSTREAM] = 8192;
        vendorCodes[Aspose.Pcl.Font.FontVendor.LINOTYPE] = 12288;
        vendorCodes[Aspose.Pcl.Font.FontVendor.MONOTYPE] = 16384;
        vendorCodes[Aspose.Pcl.Font.FontVendor.ADOBE] = 20480;
        vendorCodes[Aspose.Pcl.Font.FontVendor.BIGELOW_AND_HOLMES] = 28672;
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.Posture))) {
            postures.Add(value, (Aspose.Pcl.Font.Posture)value);
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.Quality))) {
            qualities.Add(value, (Aspose.Pcl.Font.Quality)value);
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.SerifStyle))) {
            serifStyles.Add(value, (Aspose.Pcl.Font.SerifStyle)value);
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.StrokeWeight))) {
            strokeWeights.Add(StrokeWeightKeys.awtw((Aspose.Pcl.Font.StrokeWeight)value), (Aspose.Pcl.Font.StrokeWeight)value);
        }
        // As with character classes, a code shared by several symbol sets resolves to the first
        // member met, and later members with that code cannot be reached through ToSymbolSet.
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.SymbolSet))) {
            int code = SymbolSetKeys.ewtg((Aspose.Pcl.Font.SymbolSet)value);
            if (!symbolSets.ContainsKey(code)) {
                symbolSets.Add(code, (Aspose.Pcl.Font.SymbolSet)value);
            }
        }
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.WidthType))) {
            widthTypes.Add(WidthTypeKeys.etmz((Aspose.Pcl.Font.WidthType)value), (Aspose.Pcl.Font.WidthType)value);
        }
        // The same first-wins rule applies to codes from SoftFontHeaderKeys.gvjd.
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Font.SoftFontHeaderFormat))) {
            int code = SoftFontHeaderKeys.gvjd((Aspose.Pcl.Font.SoftFontHeaderFormat)value);
            if (!headerFormats.ContainsKey(code)) {
                headerFormats.Add(code, (Aspose.Pcl.Font.SoftFontHeaderFormat)value);
            }
        }
    }
    /// <summary>
    /// Every lookup below has this shape: ContainsKey, then the indexer, otherwise a fixed default.
    /// Here an unmapped code gives NORMAL.
    /// </summary>
    public static Aspose.Pcl.Font.AppearanceWidth ToAppearanceWidth(int code) {
        if (appearanceWidths.ContainsKey(code)) {
            return appearanceWidths[code];
        }
        return Aspose.Pcl.Font.AppearanceWidth.NORMAL;
    }
    public static Aspose.Pcl.Font.CharacterClass ToCharacterClass(int code) {
        if (characterClasses.ContainsKey(code)) {
            return characterClasses[code];
        }
        return Aspose.Pcl.Font.CharacterClass.UNKNOWN;
    }
    public static Aspose.Pcl.Font.FontOrientation ToFontOrientation(int code) {
        if (orientations.ContainsKey(code)) {
            return orientations[code];
        }
        return Aspose.Pcl.Font.FontOrientation.PORTRAIT;
    }
    public static Aspose.Pcl.Font.FontPlacement ToFontPlacement(int code) {
        if (placements.ContainsKey(code)) {
            return placements[code];
        }
        return Aspose.Pcl.Font.FontPlacement.NORMAL;
    }
    public static Aspose.Pcl.Font.FontStructure ToFontStructure(int code) {
        if (structures.ContainsKey(code)) {
            return structures[code];
        }
        return Aspose.Pcl.Font.FontStructure.SOLID;
    }
    public static Aspose.Pcl.Font.FontType ToFontType(int code) {
        if (fontTypes.ContainsKey(code)) {
            return fontTypes[code];
        }
        // BOUND_1 is returned for any code that FontTypeKeys.haeq produced for no member.
        return Aspose.Pcl.Font.FontType.BOUND_1;
    }
    public static Aspose.Pcl.Font.FontVendor ToFontVendor(int code) {
        if (vendors.ContainsKey(code)) {
            return vendors[code];
        }
        return Aspose.Pcl.Font.FontVendor.RESERVED;
    }
    /// <summary>
    /// Maps a vendor to its code through vendorCodes. For example, MONOTYPE gives 16384, while
    /// RESERVED, which is absent from the table, gives AGFA's 4096.
    /// </summary>
    public static int VendorToCode(Aspose.Pcl.Font.FontVendor vendor) {
        if (vendorCodes.ContainsKey(vendor)) {
            return vendorCodes[vendor];
        }
        return vendorCodes[Aspose.Pcl.Font.FontVendor.AGFA];
    }
    public static Aspose.Pcl.Font.Posture ToPosture(int code) {
        if (postures.ContainsKey(code)) {
            return postures[code];
        }
        return Aspose.Pcl.Font.Posture.UPRIGHT;
    }
    public static Aspose.Pcl.Font.Quality ToQuality(int code) {
        if (qualities.ContainsKey(code)) {
            return qualities[code];
        }
        return Aspose.Pcl.Font.Quality.DATA_PROCESSING;
    }
    public static Aspose.Pcl.Font.SerifStyle ToSerifStyle(int code) {
        if (serifStyles.ContainsKey(code)) {
            return serifStyles[code];
        }
        return Aspose.Pcl.Font.SerifStyle.NONE;
    }
    public static Aspose.Pcl.Font.StrokeWeight ToStrokeWeight(int code) {
        if (strokeWeights.ContainsKey(code)) {
            return strokeWeights[code];
        }
        return Aspose.Pcl.Font.StrokeWeight.Medium;
    }
    /// <summary>
    /// A code whose later duplicates were skipped in the constructor still resolves here, to the
    /// member that was kept first.
    /// </summary>
    public static Aspose.Pcl.Font.SymbolSet ToSymbolSet(int code) {
        if (symbolSets.ContainsKey(code)) {
            return symbolSets[code];
        }
        return Aspose.Pcl.Font.SymbolSet.ROMAN8;
    }
    public static Aspose.Pcl.Font.WidthType ToWidthType(int code) {
        if (widthTypes.ContainsKey(code)) {
            return widthTypes[code];
        }
        return Aspose.Pcl.Font.WidthType.NORMAL;
    }
    /// <summary>
    /// NONE is the default for any header code that SoftFontHeaderKeys.gvjd produced for no member.
    /// </summary>
    public static Aspose.Pcl.Font.SoftFontHeaderFormat ToSoftFontHeaderFormat(int code) {
        if (headerFormats.ContainsKey(code)) {
            return headerFormats[code];
        }
        return Aspose.Pcl.Font.SoftFontHeaderFormat.NONE;
    }
}
