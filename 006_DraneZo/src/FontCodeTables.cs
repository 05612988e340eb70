/*
 * Builds lookup tables that turn numeric font attribute codes into members of the font enums, and
 * turn a few vendors back into numeric codes. The static constructor fills one dictionary per
 * enum. Some tables are keyed by the member's own integer value, others by a number that a helper
 * class computes for the member. Each public getter reads only its own table and returns a fixed
 * default member for a code it does not hold. All tables are complete once the type is
 * initialized, so callers need no setup and no call order.
 */
using System;
using System.Collections.Generic;

internal sealed class FontCodeTables
{
    #region Private methods

    #region Static Constructor
    /// <summary>
    /// The field initializers at the bottom of the class run before this body, so every dictionary
    /// already exists here. Loops that call Add without a ContainsKey guard need distinct keys,
    /// because a repeated key makes Add throw and the type then fails to initialize.
    /// </summary>
    static FontCodeTables()
    {
        // AppearanceWidth
        foreach (int appearanceWidthValue in Enum.GetValues(typeof(Aspose.Pcl.Font.AppearanceWidth)))
        {
            appearanceWidths.Add(
                appearanceWidthValue,
                (Aspose.Pcl.Font.AppearanceWidth)appearanceWidthValue);
        }
        // CharacterClass
        foreach (int characterClassValue in Enum.GetValues(typeof(Aspose.Pcl.Font.CharacterClass)))
        {
            // The key is the number CharacterClassTables gives for the class, not the enum value.
            // Several classes can share that number, so the guard below keeps the first one
            // reached and later ones are skipped.
            int intValueToStore = CharacterClassTables.GetWidth((Aspose.Pcl.Font.CharacterClass)characterClassValue);

            if (!characterClasses.ContainsKey(intValueToStore))
            {
                characterClasses.Add(intValueToStore,
                    (Aspose.Pcl.Font.CharacterClass)characterClassValue);
            }
        }
        // FontOrientation
        foreach (int fontOrientationValue in Enum.GetValues(typeof(Aspose.Pcl.Font.FontOrientation)))
        {
            fontOrientations.Add(
                fontOrientationValue,
                (Aspose.Pcl.Font.FontOrientation)fontOrientationValue);
        }
        // FontPlacement
        foreach (int fontPlacementValue in Enum.GetValues(typeof(Aspose.Pcl.Font.FontPlacement)))
        {
            // The key is the placement offset from FontPlacementInfo, so GetFontPlacement expects
            // that offset, not the enum's value.
            fontPlacements.Add(
                FontPlacementInfo.GetPlacementOffset((Aspose.Pcl.Font.FontPlacement)fontPlacementValue),
                (Aspose.Pcl.Font.FontPlacement)fontPlacementValue);
        }
        // FontStructure
        foreach (int fontStructureValue in Enum.GetValues(typeof(Aspose.Pcl.Font.FontStructure)))
        {
            fontStructures.Add(
                fontStructureValue,
                (Aspose.Pcl.Font.FontStructure)fontStructureValue);
        }
        // FontType
        foreach (int fontTypeValue in Enum.GetValues(typeof(Aspose.Pcl.Font.FontType)))
        {
            fontTypes.Add(
                FontTables2.GetFamilyId((Aspose.Pcl.Font.FontType)fontTypeValue),
                (Aspose.Pcl.Font.FontType)fontTypeValue);
        }
        // FontVendor
        foreach (int fontVendorValue in Enum.GetValues(typeof(Aspose.Pcl.Font.FontVendor)))
        {
            // The key is the vendor code from FontVendorCodes. This table is the reverse of
            // fontVendorCodes below, but it is filled independently of it.
            fontVendors.Add(FontVendorCodes.GetVendorCode((Aspose.Pcl.Font.FontVendor)fontVendorValue), (Aspose.Pcl.Font.FontVendor)fontVendorValue);
        }

        // Indexer assignment overwrites any earlier entry, so these lines cannot throw on a
        // repeated vendor. The codes use only bits 12 to 14: AGFA is 1<<12 = 4096 (0x1000),
        // BITSTREAM is 8192 (0x2000), LINOTYPE is 4096+8192 = 12288 (0x3000), MONOTYPE is 16384
        // (0x4000), ADOBE is 20480 (0x5000) and BIGELOW_AND_HOLMES is 28672 (0x7000).
        fontVendorCodes[Aspose.Pcl.Font.FontVendor.AGFA] = 0x1 << 12;
        fontVendorCodes[Aspose.Pcl.Font.FontVendor.BITSTREAM] = 0x1 << 13;
        fontVendorCodes[Aspose.Pcl.Font.FontVendor.LINOTYPE] = (0x1 << 12) + (0x1 << 13);
        fontVendorCodes[Aspose.Pcl.Font.FontVendor.MONOTYPE] = 0x1 << 14;
        fontVendorCodes[Aspose.Pcl.Font.FontVendor.ADOBE] = (0x1 << 12) + (0x1 << 14);
        fontVendorCodes[Aspose.Pcl.Font.FontVendor.BIGELOW_AND_HOLMES] = (0x1 << 12) + (0x1 << 13) + (0x1 << 14);
        // Posture
        foreach (int postureValue in Enum.GetValues(typeof(Aspose.Pcl.Font.Posture)))
        {
            postures.Add(postureValue, (Aspose.Pcl.Font.Posture)postureValue);
        }
        // Quality
        foreach (int qualityValue in Enum.GetValues(typeof(Aspose.Pcl.Font.Quality)))
        {
            qualities.Add(qualityValue, (Aspose.Pcl.Font.Quality)qualityValue);
        }
        // SerifStyle
        foreach (int serifStyleValue in Enum.GetValues(typeof(Aspose.Pcl.Font.SerifStyle)))
        {
            serifStyles.Add(serifStyleValue, (Aspose.Pcl.Font.SerifStyle)serifStyleValue);
        }
        // StrokeWeight
        foreach (int strokeWeightValue in Enum.GetValues(typeof(Aspose.Pcl.Font.StrokeWeight)))
        {
            strokeWeights.Add(
                StrokeWeightCodes.GetWeightCode(((Aspose.Pcl.Font.StrokeWeight)strokeWeightValue)),
                (Aspose.Pcl.Font.StrokeWeight)strokeWeightValue);
        }
        // SymbolSet
        foreach (int symbolSetValue in Enum.GetValues(typeof(Aspose.Pcl.Font.SymbolSet)))
        {
            // Symbol sets that map to the same index collapse to one entry. The member reached
            // first in Enum.GetValues order wins, and GetSymbolSet can never return the others.
            int intValueToStore = SymbolLookup.GetSymbolIndex((Aspose.Pcl.Font.SymbolSet)symbolSetValue);

            if (!symbolSets.ContainsKey(intValueToStore))
            {
                symbolSets.Add(
                    intValueToStore,
                    (Aspose.Pcl.Font.SymbolSet)symbolSetValue);
            }
        }
        // WidthType
        foreach (int widthTypeValue in Enum.GetValues(typeof(Aspose.Pcl.Font.WidthType)))
        {
            widthTypes.Add(
                FontWidthTables.GetWidthValue(((Aspose.Pcl.Font.WidthType)widthTypeValue)),
                (Aspose.Pcl.Font.WidthType)widthTypeValue);
        }
        // SoftFontHeaderFormat
        foreach (int softFontHeaderFormatValue in Enum.GetValues(typeof(Aspose.Pcl.Font.SoftFontHeaderFormat)))
        {
            // The key is the offset from SoftFontTables. As with symbol sets, a shared offset
            // keeps only the first member reached.
            int intValueToStore = SoftFontTables.GetOffset((Aspose.Pcl.Font.SoftFontHeaderFormat)softFontHeaderFormatValue);

            if (!softFontHeaderFormats.ContainsKey(intValueToStore))
            {
                softFontHeaderFormats.Add(
                    intValueToStore,
                    (Aspose.Pcl.Font.SoftFontHeaderFormat)softFontHeaderFormatValue);
            }
        }
    }
    #endregion
    #endregion

    #region Public methods

    #region For 'AppearanceWidth'
    /// <summary>
    /// Returns the member stored under the code, or NORMAL for any unknown code, so bad input never
    /// throws. For example, a code not present as an enum value yields NORMAL.
    /// </summary>
    public static Aspose.Pcl.Font.AppearanceWidth GetAppearanceWidth(int index)
    {
        if (appearanceWidths.ContainsKey(index))
        {
            return appearanceWidths[index];
        }
        else
        {
            return Aspose.Pcl.Font.AppearanceWidth.NORMAL;
        }
    }
    #endregion

    #region For 'CharacterClass'
    /// <summary>
    /// Callers must pass the width from CharacterClassTables, not the enum value. A width with no
    /// match returns UNKNOWN.
    /// </summary>
    public static Aspose.Pcl.Font.CharacterClass GetCharacterClass(int index)
    {
        if (characterClasses.ContainsKey(index))
        {
            return characterClasses[index];
        }
        else
        {
            return Aspose.Pcl.Font.CharacterClass.UNKNOWN;
        }
    }
    #endregion

    #region For 'FontOrientation'
    public static Aspose.Pcl.Font.FontOrientation GetFontOrientation(int index)
    {
        if (fontOrientations.ContainsKey(index))
        {
            return fontOrientations[index];
        }
        else
        {
            return Aspose.Pcl.Font.FontOrientation.PORTRAIT;
        }
    }
    #endregion

    #region For 'FontPlacement'
    /// <summary>
    /// Expects a placement offset. Any offset not produced by FontPlacementInfo for some member
    /// returns NORMAL.
    /// </summary>
    public static Aspose.Pcl.Font.FontPlacement GetFontPlacement(int index)
    {
        if (fontPlacements.ContainsKey(index))
        {
            return fontPlacements[index];
        }
        else
        {
            return Aspose.Pcl.Font.FontPlacement.NORMAL;
        }
    }
    #endregion

    #region For 'FontStructure'
    public static Aspose.Pcl.Font.FontStructure GetFontStructure(int index)
    {
        if (fontStructures.ContainsKey(index))
        {
            return fontStructures[index];
        }
        else
        {
            return Aspose.Pcl.Font.FontStructure.SOLID;
        }
    }
    #endregion

    #region For 'FontType'
    /// <summary>
    /// Expects a family id. An id with no mapped type falls back to BOUND_1.
    /// </summary>
    public static Aspose.Pcl.Font.FontType GetFontType(int index)
    {
        if (fontTypes.ContainsKey(index))
        {
            return fontTypes[index];
        }
        else
        {
            return Aspose.Pcl.Font.FontType.BOUND_1;
        }
    }
    #endregion

    #region For 'FontVendor'
    /// <summary>
    /// Looks up by vendor code from FontVendorCodes. An unmapped code returns RESERVED.
    /// </summary>
    public static Aspose.Pcl.Font.FontVendor GetFontVendor(int index)
    {
        if (fontVendors.ContainsKey(index))
        {
            return fontVendors[index];
        }
        else
        {
            return Aspose.Pcl.Font.FontVendor.RESERVED;
        }
    }

    /// <summary>
    /// Maps in the other direction, from vendor to code. Vendors other than the six set in the
    /// static constructor get AGFA's code, 4096.
    /// </summary>
    public static int GetFontVendorCode(Aspose.Pcl.Font.FontVendor fontVendor)
    {
        if (fontVendorCodes.ContainsKey(fontVendor))
        {
            return fontVendorCodes[fontVendor];
        }
        else
        {
            // AGFA is always written in the static constructor, so this indexer cannot miss.
            return fontVendorCodes[Aspose.Pcl.Font.FontVendor.AGFA];
        }
    }
    #endregion

    #region For 'Posture'
    public static Aspose.Pcl.Font.Posture GetPosture(int index)
    {
        if (postures.ContainsKey(index))
        {
            return postures[index];
        }
        else
        {
            return Aspose.Pcl.Font.Posture.UPRIGHT;
        }
    }
    #endregion

    #region For 'Quality'
    public static Aspose.Pcl.Font.Quality GetQuality(int index)
    {
        if (qualities.ContainsKey(index))
        {
            return qualities[index];
        }
        else
        {
            return Aspose.Pcl.Font.Quality.DATA_PROCESSING;
        }
    }
    #endregion

    #region For 'SerifStyle'
    public static Aspose.Pcl.Font.SerifStyle GetSerifStyle(int index)
    {
        if (serifStyles.ContainsKey(index))
        {
            return serifStyles[index];
        }
        else
        {
            return Aspose.Pcl.Font.SerifStyle.NONE;
        }
    }
    #endregion

    #region For 'StrokeWeight'
    /// <summary>
    /// Expects the code from StrokeWeightCodes. An unknown code returns Medium.
    /// </summary>
    public static Aspose.Pcl.Font.StrokeWeight GetStrokeWeight(int index)
    {
        if (strokeWeights.ContainsKey(index))
        {
            return strokeWeights[index];
        }
        else
        {
            return Aspose.Pcl.Font.StrokeWeight.Medium;
        }
    }
    #endregion

    #region For 'SymbolSet'
    /// <summary>
    /// Expects the index from SymbolLookup. An unknown index falls back to ROMAN8.
    /// </summary>
    public static Aspose.Pcl.Font.SymbolSet GetSymbolSet(int index)
    {
        if (symbolSets.ContainsKey(index))
        {
            return symbolSets[index];
        }
        else
        {
            return Aspose.Pcl.Font.SymbolSet.ROMAN8;
        }
    }
    #endregion

    #region For 'WidthType'
    public static Aspose.Pcl.Font.WidthType GetWidthType(int index)
    {
        if (widthTypes.ContainsKey(index))
        {
            return widthTypes[index];
        }
        else
        {
            return Aspose.Pcl.Font.WidthType.NORMAL;
        }
    }
    #endregion

    #region For 'SoftFontHeaderFormat'
    /// <summary>
    /// Expects the offset from SoftFontTables. An unknown offset returns NONE.
    /// </summary>
    public static Aspose.Pcl.Font.SoftFontHeaderFormat GetSoftFontHeaderFormat(int index)
    {
        if (softFontHeaderFormats.ContainsKey(index))
        {
            return softFontHeaderFormats[index];
        }
        else
        {
            return Aspose.Pcl.Font.SoftFontHeaderFormat.NONE;
        }
    }
    #endregion

    #endregion

    #region Private fields
    #region For 'AppearanceWidth'
    /// <summary>
    /// Keyed by the enum's own numeric value and written only by the static constructor. After that
    /// it is only read.
    /// </summary>
    static Dictionary<int, Aspose.Pcl.Font.AppearanceWidth> appearanceWidths = new Dictionary<int, Aspose.Pcl.Font.AppearanceWidth>();
    #endregion

    #region For 'CharacterClass'
    /// <summary>
    /// Keyed by CharacterClassTables width, with the first class reached kept for each width.
    /// </summary>
    static Dictionary<int, Aspose.Pcl.Font.CharacterClass> characterClasses = new Dictionary<int, Aspose.Pcl.Font.CharacterClass>();
    #endregion

    #region For 'FontOrientation'
    static Dictionary<int, Aspose.Pcl.Font.FontOrientation> fontOrientations = new Dictionary<int, Aspose.Pcl.Font.FontOrientation>();
    #endregion

    #region For 'FontPlacement'
    static Dictionary<int, Aspose.Pcl.Font.FontPlacement> fontPlacements = new Dictionary<int, Aspose.Pcl.Font.FontPlacement>();
    #endregion

    #region For 'FontStructure'
    static Dictionary<int, Aspose.Pcl.Font.FontStructure> fontStructures = new Dictionary<int, Aspose.Pcl.Font.FontStructure>();
    #endregion

    #region For 'FontType'
    static Dictionary<int, Aspose.Pcl.Font.FontType> fontTypes = new Dictionary<int, Aspose.Pcl.Font.FontType>();
    #endregion

    #region For 'FontVendor'
    static Dictionary<int, Aspose.Pcl.Font.FontVendor> fontVendors = new Dictionary<int, Aspose.Pcl.Font.FontVendor>();
    /// <summary>
    /// The only table keyed by enum. It holds just the six vendors assigned explicitly in the
    /// static constructor.
    /// </summary>
    static Dictionary<Aspose.Pcl.Font.FontVendor, int> fontVendorCodes = new Dictionary<Aspose.Pcl.Font.FontVendor, int>();
    #endregion

    #region For 'Posture'
    static Dictionary<int, Aspose.Pcl.Font.Posture> postures = new Dictionary<int, Aspose.Pcl.Font.Posture>();
    #endregion

    #region For 'Quality'
    static Dictionary<int, Aspose.Pcl.Font.Quality> qualities = new Dictionary<int, Aspose.Pcl.Font.Quality>();
    #endregion

    #region For 'SerifStyle'
    static Dictionary<int, Aspose.Pcl.Font.SerifStyle> serifStyles = new Dictionary<int, Aspose.Pcl.Font.SerifStyle>();
    #endregion

    #region For 'StrokeWeight'
    static Dictionary<int, Aspose.Pcl.Font.StrokeWeight> strokeWeights = new Dictionary<int, Aspose.Pcl.Font.StrokeWeight>();
    #endregion

    #region For 'SymbolSet'
    /// <summary>
    /// Keyed by SymbolLookup index, holding one symbol set per index.
    /// </summary>
    static Dictionary<int, Aspose.Pcl.Font.SymbolSet> symbolSets = new Dictionary<int, Aspose.Pcl.Font.SymbolSet>();
    #endregion

    #region For 'WidthType'
    static Dictionary<int, Aspose.Pcl.Font.WidthType> widthTypes = new Dictionary<int, Aspose.Pcl.Font.WidthType>();
    #endregion

    #region For 'SoftFontHeaderFormat'
    /// <summary>
    /// Keyed by SoftFontTables offset, holding one format per offset.
    /// </summary>
    static Dictionary<int, Aspose.Pcl.Font.SoftFontHeaderFormat> softFontHeaderFormats = new Dictionary<int, Aspose.Pcl.Font.SoftFontHeaderFormat>();
    #endregion
    #endregion
}
