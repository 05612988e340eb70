/*
 * Builds a shading object from a parsed table. An integer kind picks axial or radial construction;
 * both read coordinates, a function built by RecordBuilder, and optional domain and extend arrays,
 * and any other kind throws. The table's colour space entry is then applied, either as a plain
 * name or as an array whose extra elements must follow one of two accepted layouts. An optional
 * range array sets the minimums.
 */
using System;

internal sealed class ShadingFactory
{
    public static ColorSpaceBase2 CreateShading(ConfigTable table)
    {
        ShadingType shadingType = (ShadingType)table.GetInt(StringDecoder2.GetString(1580231911));
        ColorSpaceBase2 shading = null;
        switch (shadingType)
        {
        case ShadingType.Axial:
            shading = CreateAxialShading(table);
            break;
        case ShadingType.Radial:
            shading = CreateRadialShading(table);
            break;
        default:
            // The exception text starts with the kind's enum name, or with its number if the value
            // has no name.
            throw new Exception(shadingType.ToString() + StringDecoder2.GetString(1580234542));
        }
        if (shading != null)
        {
            ProtocolMessage colorSpaceEntry = table.GetEntry(StringDecoder2.GetString(1580231921));
            string colorSpace = string.Empty;
            string alternateSpace = string.Empty;
            // A name alone sets the colour space; an entry that is neither a string nor an array
            // sets nothing.
            if (colorSpaceEntry is StringLiteral)
            {
                colorSpace = ((StringLiteral)colorSpaceEntry).GetText();
                shading.SetColorSpace(colorSpace);
            }
            else if (colorSpaceEntry is ArrayNode)
            {
                ArrayNode array = (ArrayNode)colorSpaceEntry;
                if (array.Count > 0)
                {
                    // The first element must be a StringLiteral or the cast throws; an empty array
                    // sets no colour space.
                    colorSpace = ((StringLiteral)array.GetElement(0)).GetText();
                    shading.SetColorSpace(colorSpace);
                }
                // A name followed by more elements is accepted only for the two names checked
                // next; any other name throws.
                if (array.Count > 1)
                {
                    if (colorSpace.Equals(StringDecoder2.GetString(1580233922)) || colorSpace.Equals(StringDecoder2.GetString(1580233936)))
                    {
                        if (colorSpace.Equals(StringDecoder2.GetString(1580233922)))
                        {
                            // For the first name, the second element must be a PayloadNode2 and
                            // its count becomes the component count, so three items give 3.
                            if (!(array.GetElement(1) is PayloadNode2))
                            {
                                throw new Exception(colorSpace + StringDecoder2.GetString(1580234688));
                            }
                            PayloadNode2 components = (PayloadNode2)array.GetElement(1);
                            shading.SetComponentCount(components.Count);
                        }
                        else
                        {
                            ((TextSegment2)array.GetElement(1)).ToText();
                            // For the other name the component count is 1; the cast just above
                            // needs the second element to be a TextSegment2.
                            shading.SetComponentCount(1);
                        }
                        // Both names then need at least four elements: a third naming the
                        // alternate space and a fourth holding the lookup table as an ArrayNode. A
                        // shorter array throws at the first missing part.
                        if (array.Count < 3)
                        {
                            throw new Exception(colorSpace + StringDecoder2.GetString(1580234636));
                        }
                        ProtocolMessage alternateEntry = array.GetElement(2);
                        // The alternate space is given either as a string or as a PayloadNode2
                        // whose first text is used.
                        if (alternateEntry is StringLiteral)
                        {
                            alternateSpace = ((StringLiteral)alternateEntry).GetText();
                        }
                        else if (alternateEntry is PayloadNode2)
                        {
                            StringLiteral literal = ((PayloadNode2)alternateEntry).GetText(0);
                            alternateSpace = literal.GetText();
                        }
                        shading.SetAlternateSpace(alternateSpace);
                        if (array.Count < 4 || !(array.GetElement(3) is ArrayNode))
                        {
                            throw new Exception(colorSpace + StringDecoder2.GetString(1580234313) + shading.GetAlternateSpace() + StringDecoder2.GetString(1580234366));
                        }
                        ArrayNode lookupTable = (ArrayNode)array.GetElement(3);
                        shading.SetLookupTable(lookupTable);
                    }
                    else
                    {
                        throw new Exception(StringDecoder2.GetString(1580233918) + colorSpace + StringDecoder2.GetString(1580234262));
                    }
                }
            }
            // Range numbers are applied only when the array exists and isn't empty; otherwise
            // SetRangeMinimums isn't called.
            ArrayNode rangeNode = table.GetNode(StringDecoder2.GetString(1580723001));
            float[] minimums = null;
            if (rangeNode != null && rangeNode.Count > 0)
            {
                minimums = rangeNode.ToFloatArray();
                shading.SetRangeMinimums(minimums);
            }
        }
        return shading;
    }

    /// <summary>
    /// The coordinates entry is required, because its node is converted without a null check; the
    /// function table is turned into a NumericTable by RecordBuilder.
    /// </summary>
    private static AxialBrushFactory CreateAxialShading(ConfigTable table)
    {
        ArrayNode coordinatesNode = table.GetNode(StringDecoder2.GetString(1580231808));
        float[] coordinates = coordinatesNode.ToFloatArray();
        ConfigTable functionTable = table.GetChildTable(StringDecoder2.GetString(1580461394));
        NumericTable function = RecordBuilder.BuildRecord(functionTable);
        ArrayNode domainNode = table.GetNode(StringDecoder2.GetString(1580231831));
        float[] domain = null;
        // Domain and extend stay null when absent or empty and are passed to AxialBrushFactory as
        // null.
        if (domainNode != null && domainNode.Count > 0)
        {
            domain = domainNode.ToFloatArray();
        }
        ArrayNode extendNode = table.GetNode(StringDecoder2.GetString(1580231850));
        bool[] extend = null;
        if (extendNode != null && extendNode.Count > 0)
        {
            extend = extendNode.ToBoolArray();
        }
        return new AxialBrushFactory(coordinates, function, domain, extend);
    }

    /// <summary>
    /// Reads the same entries as the axial case in the same way and hands them to ShapeBrushFactory
    /// instead.
    /// </summary>
    private static ShapeBrushFactory CreateRadialShading(ConfigTable table)
    {
        ArrayNode coordinatesNode = table.GetNode(StringDecoder2.GetString(1580231808));
        float[] coordinates = coordinatesNode.ToFloatArray();
        ConfigTable functionTable = table.GetChildTable(StringDecoder2.GetString(1580461394));
        NumericTable function = RecordBuilder.BuildRecord(functionTable);
        ArrayNode domainNode = table.GetNode(StringDecoder2.GetString(1580231831));
        float[] domain = null;
        if (domainNode != null && domainNode.Count > 0)
        {
            domain = domainNode.ToFloatArray();
        }
        ArrayNode extendNode = table.GetNode(StringDecoder2.GetString(1580231850));
        bool[] extend = null;
        if (extendNode != null && extendNode.Count > 0)
        {
            extend = extendNode.ToBoolArray();
        }
        return new ShapeBrushFactory(coordinates, function, domain, extend);
    }
}
