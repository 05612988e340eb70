/*
 * Turns an operand list into a colour-space object through FromOperands, which reads the first
 * operand as a selector string and branches three ways. One branch builds a ColorRamp from a
 * bounded lookup table. Another builds a single-name or multi-name tint space from an alternate
 * space and a transform array. The third builds a function-based space from a ConfigTable's
 * entries. Each branch resolves the space through ParseSpaceType and usually a component category
 * through ColorMath2.ParseCategory before building a subclass. The abstract base only stores the
 * space kind, component array and count for subclasses and callers.
 */
using System;
using System.Drawing;

internal abstract class ColorSpace4
{
    protected ColorSpace3 colorSpaceKind;

    /// <summary>
    /// Null when the single-argument constructor is used; HasComponents reports exactly this.
    /// </summary>
    protected ArrayNode components;

    protected int componentCount;

    protected VectorCache lookUpTable;

    public abstract object Build();

    public ColorSpace4(ColorSpace3 colorSpace)
    {
        this.colorSpaceKind = colorSpace;
    }

    public ColorSpace4(ColorSpace3 colorSpace, ArrayNode array, int count)
    {
        colorSpaceKind = colorSpace;
        components = array;
        componentCount = count;
    }
    public ColorSpace3 GetSpaceType()
    {
        return this.colorSpaceKind;
    }

    public bool HasComponents()
    {
        return this.components != null;
    }
    public ArrayNode GetComponents()
    {
        {
            return this.components;
        }
    }

    /// <summary>
    /// Returns null instead of throwing when no base or alternate space name can be read. An
    /// unrecognised selector throws ArgumentException with the selector text placed between two
    /// decoded fragments.
    /// </summary>
    public static ColorSpace4 FromOperands(ProtocolMessage[] args)
    {
        ColorSpace4 paintSetter = null;
        // args[0] must be a StringLiteral. Its text picks the branch by exact match, except the
        // third branch, which tests for a substring first and then requires one of two exact
        // matches.
        if (args.Length < 1 || !(args[0] is StringLiteral))
            throw new System.ArgumentException(StringDecoder2.GetString(1581230348));
        string colorSpaceString = ((StringLiteral)args[0]).GetText();
        if (colorSpaceString.Equals(StringDecoder2.GetString(1580292668)))
        {
            // Operands needed here: base space at args[1], highest index at args[2] and lookup
            // data at args[3].
            if (args.Length < 4)
                throw new System.ArgumentOutOfRangeException(nameof(args));
            string baseColorSpaceName = null;
            // The base name comes from a plain name or from the first element of a non-empty
            // array; any other operand type leaves it null.
            if (args[1] is StringLiteral)
            {
                baseColorSpaceName = ((StringLiteral)args[1]).GetText();
            }
            else if (args[1] is ArrayNode)
            {
                ArrayNode items = args[1] as ArrayNode;
                if (items.Count() > 0 && items.GetElement(0) is StringLiteral)
                {
                    baseColorSpaceName = ((StringLiteral)items.GetElement(0)).GetText();
                }
            }
            if (baseColorSpaceName == null) { return null; }
            ColorSpace3 baseColorSpace = ParseSpaceType(baseColorSpaceName);
            // The cast throws InvalidCastException when args[2] is not an IntegerValue6.
            int highestIndex = ((IntegerValue6)args[2]).GetIntValue();
            if (highestIndex < 0 || highestIndex > 255)
                throw new System.ArgumentOutOfRangeException(nameof(args));
            // The accepted index range 0..255 gives 1 to 256 entries; for example, a highest index
            // of 15 gives 16 colours.
            int colorCount = highestIndex + 1;
            ProtocolMessage lookup = args[3];
            // A text segment is decoded into explicit Color values here. Otherwise args[3] is cast
            // to ArrayNode and passed on with the base name's category.
            if (lookup is TextSegment2)
            {
                Color[] colors = GetColors(lookup as TextSegment2, colorCount);
                paintSetter = new ColorRamp(baseColorSpace, colorCount, colors);
            }
            else
            {
                int category = ColorMath2.ParseCategory(baseColorSpaceName);
                paintSetter = new ColorRamp(baseColorSpace, colorCount, (ArrayNode)lookup, category);
            }
        }
        else if (colorSpaceString.Equals(StringDecoder2.GetString(1580233936)) || colorSpaceString.Equals(StringDecoder2.GetString(1580233922)))
        {
            if (args.Length < 4)
                throw new System.ArgumentOutOfRangeException(nameof(args));
            // The alternate name at args[2] may be a name, a text segment, or an array whose first
            // element is either; any other shape returns null below.
            string alternateName = null;
            if (args[2] is StringLiteral)
            {
                alternateName = ((StringLiteral)args[2]).GetText();
            }
            else if (args[2] is TextSegment2)
            {
                alternateName = ((TextSegment2)args[2]).ToText();
            }
            else if (args[2] is ArrayNode)
            {
                ProtocolMessage firstElement = ((ArrayNode)args[2]).GetElement(0);
                if (firstElement is StringLiteral)
                {
                    alternateName = ((StringLiteral)firstElement).GetText();
                }
                else if (firstElement is TextSegment2)
                {
                    alternateName = ((TextSegment2)firstElement).ToText();
                }
            }
            if (alternateName == null) { return null; }
            ColorSpace3 alternateSpace = ParseSpaceType(alternateName);
            // Both tint variants share this transform array, and the cast throws if args[3] is not
            // an ArrayNode.
            ArrayNode tintTransform = (ArrayNode)args[3];
            if (colorSpaceString.Equals(StringDecoder2.GetString(1580233936)))
            {
                // If args[1] is neither a name nor a text segment, the constructor receives a null
                // name.
                string colorSpaceName = null;
                if (args[1] is StringLiteral)
                {
                    colorSpaceName = ((StringLiteral)args[1]).GetText();
                }
                else if (args[1] is TextSegment2)
                {
                    colorSpaceName = ((TextSegment2)args[1]).ToText();
                }
                // The category comes from the parsed enum's ToString, not from the raw name, so it
                // can only reflect the CMYK, GRAY or RGB outcome of ParseSpaceType.
                int category = ColorMath2.ParseCategory(alternateSpace.ToString());
                paintSetter = new ColorNameNode(alternateSpace, colorSpaceName, tintTransform, category);
            }
            else if (colorSpaceString.Equals(StringDecoder2.GetString(1580233922)))
            {
                ArrayNode colorNames = (ArrayNode)args[1];
                // One slot per array element; an element of any other type leaves its slot null.
                string[] names = new string[colorNames.Count()];
                for (int i = 0; i < colorNames.Count(); i++)
                {
                    ProtocolMessage item = colorNames.GetElement(i);
                    if (item is StringLiteral)
                    {
                        names[i] = ((StringLiteral)item).GetText();
                    }
                    else if (item is TextSegment2)
                    {
                        names[i] = ((TextSegment2)item).ToText();
                    }
                }
                int category = ColorMath2.ParseCategory(alternateSpace.ToString());
                paintSetter = new NamedColorList(alternateSpace, names, tintTransform, category);
            }
        }
        else if (colorSpaceString.Contains(StringDecoder2.GetString(1580228086)))
        {
            // Function-based spaces need a ConfigTable at args[1], otherwise ArgumentException is
            // thrown.
            if (args.Length < 2 || args[1] == null || !(args[1] is ConfigTable))
                throw new System.ArgumentException(StringDecoder2.GetString(1581230374));
            ConfigTable stream = (ConfigTable)args[1];
            if (colorSpaceString.Equals(StringDecoder2.GetString(1580222737)) || colorSpaceString.Equals(StringDecoder2.GetString(1580222721)))
            {
                string colorSpaceType = stream.GetNameValue(StringDecoder2.GetString(1580231921));
                // With no space-type entry the defaults are RGB with 3 components; with one, both
                // the space and the component count come from that name.
                ColorSpace3 baseColorSpace = ColorSpace3.RGB;
                int colorComponents = 3;
                if (colorSpaceType != null)
                {
                    baseColorSpace = ParseSpaceType(colorSpaceType);
                    colorComponents = ColorMath2.ParseCategory(colorSpaceType);
                }

                var inputBuffer = stream.GetNode(StringDecoder2.GetString(1581230585));
                var outputBuffer = stream.GetNode(StringDecoder2.GetString(1581230478));
                var domain = stream.GetNode(StringDecoder2.GetString(1581230494));
                var parameters = stream.GetNode(StringDecoder2.GetString(1581230510));
                // Parameters is the only required entry; every other entry is applied only when
                // present.
                if (parameters == null)
                {
                    throw new System.ArgumentException(StringDecoder2.GetString(1581230521));
                }
                var options = stream.GetNode(StringDecoder2.GetString(1581230196));
                SampledColorFunction function = null;
                // One selector builds a CurveColorConverter with three per-channel curves, the
                // other a ColorTransform4 with curve, gamma curve and matrix.
                // OperatorSet.SetSpaceColor casts the current space using this same pairing of
                // operator string to type.
                if (colorSpaceString.Equals(StringDecoder2.GetString(1580222737)))
                {
                    var redCurve = stream.GetNode(StringDecoder2.GetString(1581230087));
                    var greenCurve = stream.GetNode(StringDecoder2.GetString(1581230100));
                    var blueCurve = stream.GetNode(StringDecoder2.GetString(1581230116));
                    CurveColorConverter converter = new CurveColorConverter(baseColorSpace, colorComponents, parameters);
                    if (redCurve != null)
                    {
                        converter.SetRedCurve(redCurve);
                    }
                    if (greenCurve != null)
                    {
                        converter.SetGreenCurve(greenCurve);
                    }
                    if (blueCurve != null)
                    {
                        converter.SetBlueCurve(blueCurve);
                    }
                    function = converter;
                }
                else
                {
                    var curve = stream.GetNode(StringDecoder2.GetString(1581230132));
                    var gammaCurve = stream.GetNode(StringDecoder2.GetString(1581230283));
                    var colorMatrix = stream.GetNode(StringDecoder2.GetString(1581230297));
                    ColorTransform4 transform = new ColorTransform4(baseColorSpace, colorComponents, parameters);
                    if (curve != null)
                    {
                        transform.SetCurve(curve);
                    }
                    if (gammaCurve != null)
                    {
                        transform.SetGammaCurve(gammaCurve);
                    }
                    if (colorMatrix != null)
                    {
                        transform.SetColorMatrix(colorMatrix);
                    }
                    function = transform;
                }
                // Buffer, domain and options setters are shared by both function types through
                // SampledColorFunction.
                if (inputBuffer != null)
                {
                    function.SetInputBuffer(inputBuffer);
                }
                if (outputBuffer != null)
                {
                    function.SetOutputBuffer(outputBuffer);
                }
                if (domain != null)
                {
                    function.SetDomain(domain);
                }
                if (options != null)
                {
                    function.SetOptions(options);
                }
                paintSetter = function;
            }
            else
            {
                // A selector that contains the marker but matches neither exact string is rejected
                // here.
                throw new System.ArgumentException(StringDecoder2.GetString(1581230319) + colorSpaceString + StringDecoder2.GetString(1581230329));
            }
        }
        else
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581230319) + colorSpaceString + StringDecoder2.GetString(1581230329));
        }
        return paintSetter;
    }

    /// <summary>
    /// Substrings are checked in a fixed order, so a name containing both markers yields CMYK; any
    /// other name falls back to RGB.
    /// </summary>
    protected static ColorSpace3 ParseSpaceType(string name)
    {
        if (name.Contains(StringDecoder2.GetString(1580633103)))
        {
            return ColorSpace3.CMYK;
        }
        if (name.Contains(StringDecoder2.GetString(1580633118)))
        {
            return ColorSpace3.GRAY;
        }
        return ColorSpace3.RGB;
    }

    /// <summary>
    /// Builds n opaque colours from three integer reads per entry. Color.FromArgb throws
    /// ArgumentException if any read falls outside 0..255.
    /// </summary>
    private static Color[] GetColors(TextSegment2 apparr, int n)
    {
        Color[] colors = new Color[n];
        for (int i = 0; i < n; i++)
        {
            int r = apparr.GetLength();
            int g = apparr.GetLength();
            int b = apparr.GetLength();
            colors[i] = Color.FromArgb(r, g, b);
        }
        return colors;
    }
}
