/*
 * Holds fixed lookup tables of page-size entries and input-source groups, built once by the static
 * constructor and afterwards only read by the static methods. Each size index from 0 to 21, plus
 * 96, has a portrait entry and a landscape twin with width and height swapped. Lookups by index or
 * by label pick a table from an orientation flag or from the parity of an orientation number, and
 * fall back to index 2 when nothing matches. CreateEntry instead builds an entry that is not
 * registered, and GetGroup maps an input-source number onto a ChartGroup, with defaults for
 * unknown numbers.
 */
using System;
using System.Collections.Generic;

internal sealed class ChartRegistry
{
    /// <summary>
    /// Runs once, before the class is first used, and creates the three tables before any entry is
    /// added. Add throws on a repeated key, so each index may appear only once per table.
    /// </summary>
    static ChartRegistry()
    {
        PortraitSizesIDictionary = new Dictionary<int, IDrawingState2>();
        LandscapeSizesIDictionary = new Dictionary<int, IDrawingState2>();
        InputSources = new Dictionary<int, ChartGroup>();

        // Portrait entries pass the index both as the key and as the first argument, then the
        // width, the height and false as the landscape flag. In every non-zero portrait entry the
        // width is the smaller figure: index 2, for example, is 2480 wide by 3507 high.
        FontStyle2 size0 = new FontStyle2(0, StringDecoder2.GetString(1581190684), 2550.0f, 3300.0f, false);
        PortraitSizesIDictionary.Add(0, size0);

        FontStyle2 size1 = new FontStyle2(1, StringDecoder2.GetString(1580234404), 2550.0f, 4200.0f, false);
        PortraitSizesIDictionary.Add(1, size1);

        FontStyle2 size2 = new FontStyle2(2, StringDecoder2.GetString(1580205556), 2480.0f, 3507.0f, false);
        PortraitSizesIDictionary.Add(2, size2);

        FontStyle2 size3 = new FontStyle2(3, StringDecoder2.GetString(1581190668), 2175.0f, 3150.0f, false);
        PortraitSizesIDictionary.Add(3, size3);

        FontStyle2 size4 = new FontStyle2(4, StringDecoder2.GetString(1581190675), 3300.0f, 5100.0f, false);
        PortraitSizesIDictionary.Add(4, size4);

        FontStyle2 size5 = new FontStyle2(5, StringDecoder2.GetString(1580234380), 3507.0f, 4960.0f, false);
        PortraitSizesIDictionary.Add(5, size5);

        FontStyle2 size6 = new FontStyle2(6, StringDecoder2.GetString(1581190859), 1237.0f, 2850.0f, false);
        PortraitSizesIDictionary.Add(6, size6);

        FontStyle2 size7 = new FontStyle2(7, StringDecoder2.GetString(1581190709), 1162.0f, 2250.0f, false);
        PortraitSizesIDictionary.Add(7, size7);

        FontStyle2 size8 = new FontStyle2(8, StringDecoder2.GetString(1581190878), 1913.0f, 2704.0f, false);
        PortraitSizesIDictionary.Add(8, size8);

        FontStyle2 size9 = new FontStyle2(9, StringDecoder2.GetString(1580442405), 1299.0f, 2598.0f, false);
        PortraitSizesIDictionary.Add(9, size9);

        // Several indexes, here and below up to 21 and 96, carry 0 by 0 dimensions. Lookups return
        // these like any other entry, because the fallback to index 2 happens only when a key is
        // missing.
        FontStyle2 size10 = new FontStyle2(10, StringDecoder2.GetString(1581190888), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(10, size10);

        FontStyle2 size11 = new FontStyle2(11, StringDecoder2.GetString(1581190882), 2149.0f, 3035.0f, false);
        PortraitSizesIDictionary.Add(11, size11);

        FontStyle2 size12 = new FontStyle2(12, StringDecoder2.GetString(1581190900), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(12, size12);

        FontStyle2 size13 = new FontStyle2(13, StringDecoder2.GetString(1581190865), 2078.0f, 2952.0f, false);
        PortraitSizesIDictionary.Add(13, size13);

        FontStyle2 size14 = new FontStyle2(14, StringDecoder2.GetString(1581190791), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(14, size14);

        FontStyle2 size15 = new FontStyle2(15, StringDecoder2.GetString(1581190807), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(15, size15);

        FontStyle2 size16 = new FontStyle2(16, StringDecoder2.GetString(1580234375), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(16, size16);

        FontStyle2 size17 = new FontStyle2(17, StringDecoder2.GetString(1580234398), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(17, size17);

        FontStyle2 size18 = new FontStyle2(18, StringDecoder2.GetString(1581190845), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(18, size18);

        FontStyle2 size19 = new FontStyle2(19, StringDecoder2.GetString(1581190839), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(19, size19);

        FontStyle2 size20 = new FontStyle2(20, StringDecoder2.GetString(1581189451), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(20, size20);

        FontStyle2 size21 = new FontStyle2(21, StringDecoder2.GetString(1581189470), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(21, size21);

        // Index 96 sits outside the 0 to 21 run, so keys 22 to 95 are absent and fall back to
        // index 2 on lookup.
        FontStyle2 size96 = new FontStyle2(96, StringDecoder2.GetString(1581189484), 0.0f, 0.0f, false);
        PortraitSizesIDictionary.Add(96, size96);

        // Landscape entries: width and height swapped
        FontStyle2 lsize0 = new FontStyle2(0, StringDecoder2.GetString(1581190684), 3300.0f, 2550.0f, true);
        // Each landscape entry reuses the index and label argument of its portrait twin and passes
        // true as the flag. Both tables therefore have the same key set.
        LandscapeSizesIDictionary.Add(0, lsize0);

        FontStyle2 lsize1 = new FontStyle2(1, StringDecoder2.GetString(1580234404), 4200.0f, 2550.0f, true);
        LandscapeSizesIDictionary.Add(1, lsize1);

        FontStyle2 lsize2 = new FontStyle2(2, StringDecoder2.GetString(1580205556), 3507.0f, 2480.0f, true);
        LandscapeSizesIDictionary.Add(2, lsize2);

        FontStyle2 lsize3 = new FontStyle2(3, StringDecoder2.GetString(1581190668), 3150.0f, 2175.0f, true);
        LandscapeSizesIDictionary.Add(3, lsize3);

        FontStyle2 lsize4 = new FontStyle2(4, StringDecoder2.GetString(1581190675), 5100.0f, 3300.0f, true);
        LandscapeSizesIDictionary.Add(4, lsize4);

        FontStyle2 lsize5 = new FontStyle2(5, StringDecoder2.GetString(1580234380), 4960.0f, 3507.0f, true);
        LandscapeSizesIDictionary.Add(5, lsize5);

        FontStyle2 lsize6 = new FontStyle2(6, StringDecoder2.GetString(1581190859), 2850.0f, 1237.0f, true);
        LandscapeSizesIDictionary.Add(6, lsize6);

        FontStyle2 lsize7 = new FontStyle2(7, StringDecoder2.GetString(1581190709), 2250.0f, 1162.0f, true);
        LandscapeSizesIDictionary.Add(7, lsize7);

        FontStyle2 lsize8 = new FontStyle2(8, StringDecoder2.GetString(1581190878), 2704.0f, 1913.0f, true);
        LandscapeSizesIDictionary.Add(8, lsize8);

        FontStyle2 lsize9 = new FontStyle2(9, StringDecoder2.GetString(1580442405), 2598.0f, 1299.0f, true);
        LandscapeSizesIDictionary.Add(9, lsize9);

        FontStyle2 lsize10 = new FontStyle2(10, StringDecoder2.GetString(1581190888), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(10, lsize10);

        FontStyle2 lsize11 = new FontStyle2(11, StringDecoder2.GetString(1581190882), 3035.0f, 2149.0f, true);
        LandscapeSizesIDictionary.Add(11, lsize11);

        FontStyle2 lsize12 = new FontStyle2(12, StringDecoder2.GetString(1581190900), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(12, lsize12);

        FontStyle2 lsize13 = new FontStyle2(13, StringDecoder2.GetString(1581190865), 2952.0f, 2078.0f, true);
        LandscapeSizesIDictionary.Add(13, lsize13);

        FontStyle2 lsize14 = new FontStyle2(14, StringDecoder2.GetString(1581190791), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(14, lsize14);

        FontStyle2 lsize15 = new FontStyle2(15, StringDecoder2.GetString(1581190807), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(15, lsize15);

        FontStyle2 lsize16 = new FontStyle2(16, StringDecoder2.GetString(1580234375), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(16, lsize16);

        FontStyle2 lsize17 = new FontStyle2(17, StringDecoder2.GetString(1580234398), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(17, lsize17);

        FontStyle2 lsize18 = new FontStyle2(18, StringDecoder2.GetString(1581190845), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(18, lsize18);

        FontStyle2 lsize19 = new FontStyle2(19, StringDecoder2.GetString(1581190839), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(19, lsize19);

        FontStyle2 lsize20 = new FontStyle2(20, StringDecoder2.GetString(1581189451), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(20, lsize20);

        FontStyle2 lsize21 = new FontStyle2(21, StringDecoder2.GetString(1581189470), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(21, lsize21);

        FontStyle2 lsize96 = new FontStyle2(96, StringDecoder2.GetString(1581189484), 0.0f, 0.0f, true);
        LandscapeSizesIDictionary.Add(96, lsize96);

        // Only input-source numbers 0 to 6 are mapped; GetGroup supplies the result for every
        // other number.
        InputSources.Add(0, ChartGroup.AUTOMATIC);
        InputSources.Add(1, ChartGroup.UPPER);
        InputSources.Add(2, ChartGroup.LOWER);
        InputSources.Add(3, ChartGroup.TRACTOR_FEED);
        InputSources.Add(4, ChartGroup.SMALL_FORMAT);
        InputSources.Add(5, ChartGroup.LARGE_CAPACITY);
        InputSources.Add(6, ChartGroup.MANUAL_FEED);
    }

    /// <summary>
    /// Looks up by an explicit orientation flag. A missing key is retried as index 2 in the same
    /// table, so GetEntry(50, true) returns the 3507 by 2480 landscape entry. The static
    /// constructor registers index 2 in both tables, so the retry finds it.
    /// </summary>
    public static FontStyle2 GetEntry(int pgsPageSizeEnumIndex, bool isLandscape)
    {
        FontStyle2 pgsRetVal = null;
        if (isLandscape)
        {
            if (LandscapeSizesIDictionary.ContainsKey(pgsPageSizeEnumIndex))
            {
                // The cast succeeds because every value added to either table is a FontStyle2.
                pgsRetVal = (FontStyle2)LandscapeSizesIDictionary[pgsPageSizeEnumIndex];
            }
        }
        else
        {
            if (PortraitSizesIDictionary.ContainsKey(pgsPageSizeEnumIndex))
            {
                pgsRetVal = (FontStyle2)PortraitSizesIDictionary[pgsPageSizeEnumIndex];
            }
        }
        if (pgsRetVal == null)
        {
            return GetEntry(2, isLandscape);
        }
        return pgsRetVal;
    }

    /// <summary>
    /// Works like the bool overload, except that the table is chosen by IsOddValue: orientation 1
    /// or 3 selects landscape, and 0 or 2 selects portrait.
    /// </summary>
    public static FontStyle2 GetEntry(int pgsPageSizeEnumIndex, int orientation)
    {
        FontStyle2 pgsRetVal = null;
        if (IsOddValue(orientation))
        {
            if (LandscapeSizesIDictionary.ContainsKey(pgsPageSizeEnumIndex))
            {
                pgsRetVal = (FontStyle2)LandscapeSizesIDictionary[pgsPageSizeEnumIndex];
            }
        }
        else
        {
            if (PortraitSizesIDictionary.ContainsKey(pgsPageSizeEnumIndex))
            {
                pgsRetVal = (FontStyle2)PortraitSizesIDictionary[pgsPageSizeEnumIndex];
            }
        }
        if (pgsRetVal == null)
        {
            // Passing the same orientation keeps the fallback in the same table as the failed
            // lookup.
            return GetEntry(2, orientation);
        }
        return pgsRetVal;
    }

    /// <summary>
    /// Scans the values of the chosen table and returns the first whose Label equals the given
    /// text. If no label matches, it returns index 2 of that same table, just as the index lookups
    /// do.
    /// </summary>
    public static FontStyle2 GetEntryByName(string pgsPageSizeEnumText, int orientation)
    {
        IDictionary<int, IDrawingState2> dictionary = PortraitSizesIDictionary;
        if (IsOddValue(orientation))
        {
            dictionary = LandscapeSizesIDictionary;
        }
        // The foreach casts each value to FontStyle2, which every stored value is.
        foreach (FontStyle2 pgsCurrSize in dictionary.Values)
        {
            if (pgsCurrSize.Label.Equals(pgsPageSizeEnumText))
            {
                return pgsCurrSize;
            }
        }
        return (FontStyle2)dictionary[2];
    }

    /// <summary>
    /// Builds a one-off entry that is not added to either table; index -1 sets it apart from every
    /// registered index. Width and height are used exactly as given, so unlike the landscape table,
    /// a landscape orientation does not swap them.
    /// </summary>
    public static FontStyle2 CreateEntry(float pgsWidht, float pgsHeight, string pgsName, int orientation)
    {
        int pgsIndex = -1;
        string pgsPageSize = pgsName;
        bool pgsIsLandscape = IsOddValue(orientation);
        FontStyle2 pgsRetVal = new FontStyle2(pgsIndex, pgsPageSize, pgsWidht, pgsHeight, pgsIsLandscape);
        return pgsRetVal;
    }

    /// <summary>
    /// Decides landscape for the int overloads. In C# the remainder keeps the sign of the dividend,
    /// so -1 % 2 is -1. Negative odd numbers therefore count as even here, which means portrait.
    /// </summary>
    public static bool IsOddValue(int pgsOrientation)
    {
        bool pgsRetVal = false;
        if (pgsOrientation % 2 == 1)
        {
            pgsRetVal = true;
        }
        return pgsRetVal;
    }

    /// <summary>
    /// Has three outcomes. Any number above 19 gives MANUAL, a key from 0 to 6 gives its mapped
    /// group, and anything else, such as 7 to 19 or a negative number, keeps the UPPER default. For
    /// example, 25 gives MANUAL, 4 gives SMALL_FORMAT and 12 gives UPPER.
    /// </summary>
    public static ChartGroup GetGroup(int pgsInputSourceEnumIndex)
    {
        ChartGroup pgsRetVal = ChartGroup.UPPER;
        if (pgsInputSourceEnumIndex > 19)
        {
            pgsRetVal = ChartGroup.MANUAL;
        }
        else if (InputSources.ContainsKey(pgsInputSourceEnumIndex))
        {
            pgsRetVal = InputSources[pgsInputSourceEnumIndex];
        }
        return pgsRetVal;
    }

    /// <summary>
    /// The size tables are typed to IDrawingState2 but hold only FontStyle2 values, which the
    /// lookups cast back. No method assigns to or changes any of the three fields after the static
    /// constructor.
    /// </summary>
    private static IDictionary<int, IDrawingState2> PortraitSizesIDictionary;
    private static IDictionary<int, IDrawingState2> LandscapeSizesIDictionary;
    private static IDictionary<int, ChartGroup> InputSources;
}
