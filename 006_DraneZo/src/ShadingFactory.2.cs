/// <summary>
/// Builds a gradient brush source from a shading section, where an integer type entry picks the
/// axial or radial builder and every other value throws. Both builders read coordinates, an element
/// for extension, and optional domain and decode arrays. CreateShading then reads the colour space
/// entry into primary and secondary formats, a block size and a weight matrix. Finally it copies a
/// non-empty array entry into the coefficients.
/// </summary>
internal sealed class ShadingFactory
{
    public static BrushSourceBase CreateShading(ConfigSection section)
    {
        BrushSourceBase result;
        string colorSpaceName;
        string alternateName;
        ValueList3 colorSpaceList;
        DocumentItem colorSpace;
        DocumentItem alternate;
        ValueList3 background;
        float[] array;
        // The stored integer is cast straight to the enum, so a value with no matching member
        // reaches the default label.
        ShadingType shadingType = (ShadingType)section.GetInt(StringTable5.Lookup(-845037460));
        result = null;
        switch (shadingType)
        {
            case ShadingType.Axial:
                result = CreateAxial(section);
                break;
            case ShadingType.Radial:
                result = CreateRadial(section);
                break;
            // default shares the throwing branch with the listed function and mesh types, so only
            // Axial and Radial give a result. For an undefined value the message starts with the
            // bare number, since that is what ToString returns.
            default:
            case ShadingType.FunctionBased:
            case ShadingType.FeeFormGouraudShadedTriangleMesh:
            case ShadingType.LatticeFormGouraudShadedTriangleMesh:
            case ShadingType.CoonsPatchMesh:
            case ShadingType.TenzorproductPatchMesh:
                throw new System.Exception(shadingType.ToString() + StringTable5.Lookup(-845035357));
        }
        if (result != null)
        {
            colorSpace = section.GetEntryByName(StringTable5.Lookup(-845037446));
            colorSpaceName = string.Empty;
            alternateName = string.Empty;
            // A bare name sets only the primary format; an entry that is neither a name nor a list
            // leaves both formats unset.
            if (colorSpace is NamedKey)
            {
                colorSpaceName = ((NamedKey)colorSpace).Name();
                result.SetPrimaryFormat(colorSpaceName);
            }
            else if (colorSpace is ValueList3)
            {
                colorSpaceList = (ValueList3)colorSpace;
                // Item 0 is cast to NamedKey, so a first item of another type throws
                // InvalidCastException. An empty list sets nothing and leaves colorSpaceName
                // empty.
                if (colorSpaceList.Length > 0)
                {
                    colorSpaceName = ((NamedKey)colorSpaceList.GetItem(0)).Name();
                    result.SetPrimaryFormat(colorSpaceName);
                }
                // A list with more than one item is accepted only for the two colour space names
                // checked next; any other name throws.
                if (colorSpaceList.Length > 1)
                {
                    if (colorSpaceName.Equals(StringTable5.Lookup(-845035433)) || colorSpaceName.Equals(StringTable5.Lookup(-845035431)))
                    {
                        if (colorSpaceName.Equals(StringTable5.Lookup(-845035433)))
                        {
                            // For the first name, item 1 must be an ArrayNode whose length becomes
                            // the block size; for example, a three-element array gives 3.
                            if (!(colorSpaceList.GetItem(1) is ArrayNode))
                            {
                                throw new System.Exception(colorSpaceName + StringTable5.Lookup(-845035191));
                            }
                            ArrayNode components = (ArrayNode)colorSpaceList.GetItem(1);
                            result.SetBlockSize(components.Length);
                        }
                        else
                        {
                            ((TextSegment6)colorSpaceList.GetItem(1)).GetString();
                            result.SetBlockSize(1);
                        }
                        // Both accepted names need an alternate at item 2 and a ValueList3 at item
                        // 3; shorter or mistyped lists throw.
                        if (colorSpaceList.Length < 3)
                        {
                            throw new System.Exception(colorSpaceName + StringTable5.Lookup(-845035259));
                        }
                        alternate = colorSpaceList.GetItem(2);
                        // The alternate can be a name or an array whose first element gives the
                        // name; for any other type the secondary format is set to an empty string.
                        if (alternate is NamedKey)
                        {
                            alternateName = ((NamedKey)alternate).Name();
                        }
                        else if (alternate is ArrayNode)
                        {
                            alternateName = ((ArrayNode)alternate).GetString(0).Name();
                        }
                        result.SetSecondaryFormat(alternateName);
                        // The error text includes the secondary format set just above.
                        if (colorSpaceList.Length < 4 || !(colorSpaceList.GetItem(3) is ValueList3))
                        {
                            throw new System.Exception(colorSpaceName + StringTable5.Lookup(-845035070) + result.GetSecondaryFormat() + StringTable5.Lookup(-845035021));
                        }
                        ValueList3 tintTransform = (ValueList3)colorSpaceList.GetItem(3);
                        result.SetWeightMatrix(tintTransform);
                    }
                    else
                    {
                        throw new System.Exception(StringTable5.Lookup(-845035469) + colorSpaceName + StringTable5.Lookup(-845035109));
                    }
                }
            }
            background = section.GetArray(StringTable5.Lookup(-844740068));
            array = null;
            // SetCoefficients is called only for a present, non-empty array; otherwise it is not
            // called at all.
            if (background != null && background.Length > 0)
            {
                array = background.ToFloatArray();
                result.SetCoefficients(array);
            }
        }
        return result;
    }

    /// <summary>
    /// Coordinates are converted without a null check, while domain and decode stay null unless
    /// present and non-empty; decode is converted to booleans.
    /// </summary>
    private static TileBrushFactory CreateAxial(ConfigSection section)
    {
        float[] coords = section.GetArray(StringTable5.Lookup(-845037559)).ToFloatArray();
        GradientSource extend = ElementReader2.ReadElement(section.GetNode(StringTable5.Lookup(-845003022)));
        ValueList3 list = section.GetArray(StringTable5.Lookup(-845037540));
        float[] domain = null;
        if (list != null && list.Length > 0)
        {
            domain = list.ToFloatArray();
        }
        ValueList3 decodeList = section.GetArray(StringTable5.Lookup(-845037521));
        bool[] decode = null;
        if (decodeList != null && decodeList.Length > 0)
        {
            decode = decodeList.ToBoolArray();
        }
        return new TileBrushFactory(coords, extend, domain, decode);
    }

    /// <summary>
    /// Reads the same keys as CreateAxial and differs only in building a RadialBrushPainter.
    /// </summary>
    private static RadialBrushPainter CreateRadial(ConfigSection section)
    {
        float[] coords = section.GetArray(StringTable5.Lookup(-845037559)).ToFloatArray();
        GradientSource extend = ElementReader2.ReadElement(section.GetNode(StringTable5.Lookup(-845003022)));
        ValueList3 list = section.GetArray(StringTable5.Lookup(-845037540));
        float[] domain = null;
        if (list != null && list.Length > 0)
        {
            domain = list.ToFloatArray();
        }
        ValueList3 decodeList = section.GetArray(StringTable5.Lookup(-845037521));
        bool[] decode = null;
        if (decodeList != null && decodeList.Length > 0)
        {
            decode = decodeList.ToBoolArray();
        }
        return new RadialBrushPainter(coords, extend, domain, decode);
    }
}
