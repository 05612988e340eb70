/*
 * Builds four static lookup tables on first use and returns one per ImageFormat2 value.
 * Initialization walks every entry of StringTable5. For each non-zero width, depth, height or
 * weight, it passes that value's text through PdfUtility.ParseOctal and maps the result to the
 * entry's code.
 */
using System;

internal class TableProvider : BaseMap
{
    private static RegistryBase heightTable;
    private static ObjectMap2 widthTable;
    private static CharacterEntityMap depthTable;
    private static PropertyTable2 weightTable;

    private static bool initialized = false;

    private static void Initialize()
    {
        heightTable = new RegistryBase();
        widthTable = new ObjectMap2();
        depthTable = new CharacterEntityMap();
        weightTable = new PropertyTable2();

        // One entry may feed several tables; a zero field is skipped only for its own table.
        foreach (var entry in StringTable5.GetStrings())
        {
            var spec = new ItemSpec(entry);
            var code = spec.GetCode();
            if (spec.GetWidth() != 0)
            {
                var value = spec.GetWidth();
                var key = PdfUtility.ParseOctal(value.ToString());
                widthTable.Add(key, code);
            }
            if (spec.GetDepth() != 0)
            {
                var value = spec.GetDepth();
                var key = PdfUtility.ParseOctal(value.ToString());
                depthTable.Add(key, code);
            }
            if (spec.GetHeight() != 0)
            {
                var value = spec.GetHeight();
                var key = PdfUtility.ParseOctal(value.ToString());
                heightTable.Add(key, code);
            }
            if (spec.GetWeight() != 0)
            {
                var value = spec.GetWeight();
                var key = PdfUtility.ParseOctal(value.ToString());
                weightTable.Add(key, code);
            }
        }
    }

    public static BaseMap GetTable(ImageFormat2 format)
    {
        // The flag is set only after Initialize returns. If initialization throws, the next call
        // retries it and rebuilds all four tables from scratch.
        if (!initialized)
        {
            Initialize();
            initialized = true;
        }
        switch (format)
        {
            case ImageFormat2.Height:
                return heightTable;
            case ImageFormat2.Width:
                return widthTable;
            case ImageFormat2.Depth:
                return depthTable;
            case ImageFormat2.Weight:
                return weightTable;
        }
        // Reached for any format other than the four handled cases.
        throw new NotSupportedException();
    }
}
