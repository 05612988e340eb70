/*
 * Derives two integer intervals for a font from glyph outlines, one from the capital X glyph and
 * one from the lowercase x glyph. Each method first returns a nonzero cached value from the font
 * data. Otherwise it builds a character map, looks up the glyph's outline, takes the spread
 * between the smallest and largest segment coordinate, and divides it by 10 with integer division.
 * The two methods follow the same steps and differ only in the cache getter and the character.
 */
using System.Collections.Generic;

internal sealed class IntervalCalculator
{
    public static int ComputeXInterval(FontData2 data)
    {
        int cached = data.GetCachedXInterval();
        // Zero means nothing is cached, so an interval that really is 0 is recomputed on every
        // call.
        if (cached != 0)
        {
            return cached;
        }
        CharacterMap4 characterMap = new CharacterMap4(data, false);
        int num = characterMap.GetGlyphIndex('X');
        Dictionary<int, OutlineBuilder2> glyphs = characterMap.BuildGlyphTable();
        // The dictionary indexer throws KeyNotFoundException if the glyph index is not in the
        // table.
        OutlineBuilder2 outline = glyphs[num];
        IEnumerator<Item2> enumerator;
        enumerator = outline.GetSegments().GetEnumerator();
        if (!enumerator.MoveNext())
        {
            // An outline with no segments yields 0.
            return 0;
        }
        int num2 = enumerator.Current.GetCoordinate();
        int num3 = num2;
        int num4;
        while (enumerator.MoveNext())
        {
            num4 = enumerator.Current.GetCoordinate();
            if (num4 > num3)
            {
                num3 = num4;
            }
            if (num4 < num2)
            {
                num2 = num4;
            }
        }
        // Example: coordinates 120, 40 and 700 give (700 - 40) / 10 = 66. Any fraction is
        // truncated.
        return (num3 - num2) / 10;
    }

    /// <summary>
    /// Same steps as ComputeXInterval, but it uses the lowercase glyph and the Y cache.
    /// </summary>
    public static int ComputeYInterval(FontData2 data)
    {
        int cached = data.GetCachedYInterval();
        if (cached != 0)
        {
            return cached;
        }
        CharacterMap4 characterMap = new CharacterMap4(data, false);
        int num = characterMap.GetGlyphIndex('x');
        Dictionary<int, OutlineBuilder2> glyphs = characterMap.BuildGlyphTable();
        OutlineBuilder2 outline = glyphs[num];
        IEnumerator<Item2> enumerator;
        enumerator = outline.GetSegments().GetEnumerator();
        if (!enumerator.MoveNext())
        {
            return 0;
        }
        int num2 = enumerator.Current.GetCoordinate();
        int num3 = num2;
        int num4;
        while (enumerator.MoveNext())
        {
            num4 = enumerator.Current.GetCoordinate();
            if (num4 > num3)
            {
                num3 = num4;
            }
            if (num4 < num2)
            {
                num2 = num4;
            }
        }
        return (num3 - num2) / 10;
    }
}
