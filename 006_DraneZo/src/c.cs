/*
 * Builds and edits PDF dictionary objects and content-stream operators for a document model, along
 * with some string and parsing helpers. A DeviceN attributes dictionary registers itself in its
 * colour space's resource array when it is constructed. Its sub-dictionaries are created later,
 * only when a setter first needs one. An extended graphics state wraps one dictionary that is
 * filled with defaults up front and then read or replaced through paired getters and setters. A
 * line cap operator carries one enum value from parsed operands through writing, rendering and
 * text output, and two parsers decide by prefix or literal form whether they take a string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo;

/// <summary>
/// Extension methods that change the casing of a string using regular expressions whose patterns
/// are decoded at run time.
/// </summary>
internal static class StringCasing
{
    /// <summary>
    /// First runs a case-insensitive regex replace that upper-cases a captured group in every
    /// match, then applies the given transform to the first character only. The input must be
    /// non-empty because input[0] is read.
    /// </summary>
    private static string TransformFirstLetters(string input, Func<char, char> firstLetterTransform)
    {
        input = Regex.Replace(input, StringDecoder2.GetString(1579420962), match => match.Groups[StringDecoder2.GetString(1580663235)].Value.ToUpperInvariant(), RegexOptions.IgnoreCase);
        // Only index 0 goes through the transform; the rest keeps whatever casing the replace
        // left.
        return firstLetterTransform(input[0]) + input.Substring(1);
    }
    public static string ToLowerFirst(this string str)
    {
        return TransformFirstLetters(str, char.ToLowerInvariant);
    }
    public static string ToUpperFirst(this string str)
    {
        return TransformFirstLetters(str, char.ToUpperInvariant);
    }
    /// <summary>
    /// Lowers the first character, then replaces each match of a second pattern with the delimiter
    /// followed by the lower-cased captured group. str must be non-empty.
    /// </summary>
    public static string ToPrefixedCamelCase(this string str, string delimiter)
    {
        // char.ToLower uses the current culture here; ToLowerFirst on the next line runs its own
        // replace and then lowers the same character again with the invariant culture.
        str = char.ToLower(str[0]) + str.Substring(1);
        str = Regex.Replace(str.ToLowerFirst(), StringDecoder2.GetString(1579421126), match => delimiter + match.Groups[StringDecoder2.GetString(1580663235)].Value.ToLowerInvariant());
        return str;
    }
}
/// <summary>
/// Holds the attributes dictionary of a DeviceN colour space and keeps three optional
/// sub-dictionaries under it, each created on first write.
/// </summary>
internal sealed class ColorSpaceState2 : DictionaryNode, IPathBuilder6
{
    private readonly DeviceNColorSpace2 _colorSpace;
    /// <summary>
    /// Rejects a null colour space before anything is registered, then places this object in the
    /// colour space's resource array.
    /// </summary>
    public ColorSpaceState2(DeviceNColorSpace2 colorSpace, INamedValueMap dictionary) : base(dictionary)
    {
        if (colorSpace == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581159040));
        }
        _colorSpace = colorSpace;
        IMutableNodeList list = _colorSpace.GetResources().GetSdl();
        // Index 4 is the fifth entry. With 3 entries, this object is appended at index 3; with 5
        // or more, the entry at index 4 is removed and this object takes its place, so the count
        // does not grow.
        if (list.GetCount() < 5)
        {
            list.Add(this);
        }
        else
        {
            list.RemoveAt(4);
            list.Insert(this, 4);
        }
    }
    internal ColorSpaceState2(DeviceNColorSpace2 colorSpace, DocumentContext context) : base(context)
    {
        if (colorSpace == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581159061));
        }
        _colorSpace = colorSpace;
        IMutableNodeList list = _colorSpace.GetResources().GetSdl();
        // This overload uses the same five-entry cap and slot 4 as the public constructor.
        if (list.GetCount() < 5)
        {
            list.Add(this);
        }
        else
        {
            list.RemoveAt(4);
            list.Insert(this, 4);
        }
    }
    /// <summary>
    /// Runs the context constructor first, so the object is registered in the resource array before
    /// the direction entry is written.
    /// </summary>
    internal ColorSpaceState2(DeviceNColorSpace2 colorSpace, DocumentContext context, TextDirection2 direction) : this(colorSpace, context)
    {
        SetChild(StringDecoder2.GetString(1580230355), (IStreamObject)PdfObjectFactory.CreateName(PdfUtility.FormatTextDirection(direction)));
    }
    /// <summary>
    /// Writes the default direction when the entry is missing, so the entry always exists after
    /// this call returns.
    /// </summary>
    public INamedValue GetContainer()
    {
        if (!ContainsKey(StringDecoder2.GetString(1580230355)))
        {
            SetChild(StringDecoder2.GetString(1580230355), (IStreamObject)PdfObjectFactory.CreateName(PdfUtility.FormatTextDirection(default(TextDirection2))));
        }
        return GetChild(StringDecoder2.GetString(1580230355)).GetYuv();
    }
    /// <summary>
    /// Returns null instead of creating the entry; AddItem creates it when needed. GetParent and
    /// GetChild follow the same pattern for their own keys.
    /// </summary>
    public INamedValueMap GetRoot()
    {
        if (!ContainsKey(StringDecoder2.GetString(1581159086)))
        {
            return null;
        }
        return GetChild(StringDecoder2.GetString(1581159086)).__na9da9eac0c02df734c1add76();
    }
    public INamedValueMap GetParent()
    {
        if (!ContainsKey(StringDecoder2.GetString(1580244096)))
        {
            return null;
        }
        return GetChild(StringDecoder2.GetString(1580244096)).__na9da9eac0c02df734c1add76();
    }
    public INamedValueMap GetChild()
    {
        if (!ContainsKey(StringDecoder2.GetString(1581159102)))
        {
            return null;
        }
        return GetChild(StringDecoder2.GetString(1581159102)).__na9da9eac0c02df734c1add76();
    }
    /// <summary>
    /// Maps a colorant name to the resources of a separation colour space, inside the
    /// sub-dictionary returned by GetRoot.
    /// </summary>
    public void AddItem(INamedValue name, SeparationColorSpace2 separation)
    {
        // The object casts make this a reference comparison, so a distinct name instance with the
        // same text is rejected.
        if ((object)name != (object)separation.GetColorantName())
        {
            throw new ArgumentException(StringDecoder2.GetString(1581161800));
        }
        // The new dictionary is wrapped with this object as parent and stored under the key
        // GetRoot reads, so the check below finds it.
        if (GetRoot() == null)
        {
            INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(this, default(bool?));
            IChannelState state = PdfObjectFactory.CreateDictionaryWithParent(this, __nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)dictionary);
            SetChild(StringDecoder2.GetString(1581159086), (IStreamObject)state);
        }
        if (GetRoot() != null)
        {
            GetRoot().SetChild(name, separation.GetResources());
        }
    }
    /// <summary>
    /// Stores the processor's resources and the value list together in the GetParent
    /// sub-dictionary.
    /// </summary>
    public void SetItem(IMutableNodeList values, IImageProcessor processor)
    {
        // The list length must equal the processor's bits-per-component count; for example, a
        // processor reporting 3 needs 3 values.
        if (values.GetCount() != processor.GetBitsPerComponent())
        {
            throw new ArgumentException(StringDecoder2.GetString(1581161811));
        }
        if (GetParent() == null)
        {
            INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(this, default(bool?));
            IChannelState state = PdfObjectFactory.CreateDictionaryWithParent(this, __nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)dictionary);
            SetChild(StringDecoder2.GetString(1580244096), (IStreamObject)state);
        }
        if (GetParent() != null)
        {
            GetParent().SetChild(StringDecoder2.GetString(1580231921), processor.GetResources());
            GetParent().SetChild(StringDecoder2.GetString(1581161840), (IStreamObject)values);
        }
    }
    /// <summary>
    /// Writes one real number per name into a new dictionary that replaces any earlier one. Values
    /// are clamped into 0..1 in the caller's own array, so 1.3 becomes 1 and -0.2 becomes 0 there
    /// as well.
    /// </summary>
    public void SetValues(IMutableNodeList names, double[] values)
    {
        if (names.GetCount() != values.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581161731));
        }
        for (int i = 0; i < values.Length; i++)
        {
            if (!names[i].HasYuv())
            {
                throw new ArgumentException(StringDecoder2.GetString(1581161764));
            }
            if (values[i] > 1d)
            {
                values[i] = 1d;
            }
            if (values[i] < 0d)
            {
                values[i] = 0d;
            }
        }
        // All validation runs before this call, so an exception above leaves no new sub-dictionary
        // behind.
        EnsureChild();
        if (GetChild() != null)
        {
            INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(this, default(bool?));
            for (int i = 0; i < values.Length; i++)
            {
                dictionary.SetChild(names[i].GetYuv(), (IStreamObject)PdfObjectFactory.CreateRealNumber(values[i]));
            }
            // The old entry is removed before the new one is stored, so earlier values are never
            // merged into the result.
            if (GetChild().ContainsKey(StringDecoder2.GetString(1581161943)))
            {
                GetChild().RemoveChild(StringDecoder2.GetString(1581161943));
            }
            GetChild().SetChild(StringDecoder2.GetString(1581161943), (IStreamObject)dictionary);
            // When no name array exists yet, one is filled from the colour space's own colorant
            // names.
            if (!GetChild().ContainsKey(StringDecoder2.GetString(1581161958)))
            {
                SetNames(_colorSpace.GetColorantNames());
            }
        }
    }
    /// <summary>
    /// Every colorant name of the colour space must appear in names (ordinal string equality), and
    /// extra names are allowed. With colorants A and B, the names B, A, C pass, while A alone
    /// throws.
    /// </summary>
    public void SetNames(string[] names)
    {
        for (int i = 0; i < _colorSpace.GetColorantNames().Length; i++)
        {
            bool found = false;
            for (int j = 0; j < names.Length; j++)
            {
                if (_colorSpace.GetColorantNames()[i] == names[j])
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581161970));
            }
        }
        // The array is rebuilt from names in the order given and replaces any earlier one.
        EnsureChild();
        if (GetChild() != null)
        {
            if (GetChild().ContainsKey(StringDecoder2.GetString(1581161958)))
            {
                GetChild().RemoveChild(StringDecoder2.GetString(1581161958));
            }
            IMutableNodeList array = PdfObjectFactory.CreateArray(this);
            foreach (string name in names)
            {
                array.Add((IStreamObject)PdfObjectFactory.CreateName(name));
            }
            GetChild().SetChild(StringDecoder2.GetString(1581161958), (IStreamObject)array);
        }
    }
    /// <summary>
    /// Each name must pass HasYuv before the counts are compared, so a bad name is reported even
    /// when the lengths also differ.
    /// </summary>
    public void SetRanges(IMutableNodeList names, IDoubleSeries[] ranges)
    {
        for (int i = 0; i < names.GetCount(); i++)
        {
            if (!names[i].HasYuv())
            {
                throw new ArgumentException(StringDecoder2.GetString(1581161764));
            }
        }
        if (names.GetCount() != ranges.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581161582));
        }
        EnsureChild();
        if (GetChild() != null)
        {
            if (GetChild().ContainsKey(StringDecoder2.GetString(1581161584)))
            {
                GetChild().RemoveChild(StringDecoder2.GetString(1581161584));
            }
            INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(this, default(bool?));
            for (int i = 0; i < ranges.Length; i++)
            {
                // ranges[i] pairs with names[i], and each range object is stored directly as the
                // value.
                dictionary.SetChild(names[i].GetYuv(), (IStreamObject)ranges[i]);
            }
            GetChild().SetChild(StringDecoder2.GetString(1581161584), (IStreamObject)dictionary);
        }
    }
    /// <summary>
    /// Creates the GetChild sub-dictionary if it is absent; SetValues, SetNames and SetRanges call
    /// this before writing.
    /// </summary>
    private void EnsureChild()
    {
        if (GetChild() == null)
        {
            INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(this, default(bool?));
            IChannelState state = PdfObjectFactory.CreateDictionaryWithParent(this, __nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)dictionary);
            SetChild(StringDecoder2.GetString(1581159102), (IStreamObject)state);
        }
    }
}
/// <summary>
/// Wraps a graphics state dictionary in a lazily resolved PDF object and gives typed access to its
/// entries.
/// </summary>
internal sealed class ExtendedGraphicsState : LazyPdfObject, IPropertyHolder, IChannelState, IStreamObject, DocumentContext
{
    public ExtendedGraphicsState(DocumentContext context) : base(context, context.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0)
    {
        INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(context, default(bool?));
        // The dictionary is passed to Value first; the entries below are then set on that same
        // dictionary instance.
        Value(dictionary);
        // Defaults: the first and last entries are 1, the array entry holds the two zeros of new
        // double[2], and every other entry is 0.
        dictionary.SetChild(StringDecoder2.GetString(1581180414), (IStreamObject)PdfObjectFactory.CreateNumber(1));
        dictionary.SetChild(StringDecoder2.GetString(1580565978), (IStreamObject)PdfObjectFactory.CreateNumber(0));
        dictionary.SetChild(StringDecoder2.GetString(1580565810), (IStreamObject)PdfObjectFactory.CreateNumberArray(context, new double[2]));
        dictionary.SetChild(StringDecoder2.GetString(1580565986), (IStreamObject)PdfObjectFactory.CreateNumber(0));
        dictionary.SetChild(StringDecoder2.GetString(1580565802), (IStreamObject)PdfObjectFactory.CreateNumber(0));
        dictionary.SetChild(StringDecoder2.GetString(1580565994), (IStreamObject)PdfObjectFactory.CreateNumber(0));
        dictionary.SetChild(StringDecoder2.GetString(1580565898), (IStreamObject)PdfObjectFactory.CreateNumber(0));
        dictionary.SetChild(StringDecoder2.GetString(1580727666), (IStreamObject)PdfObjectFactory.CreateNumber(1));
    }
    /// <summary>
    /// A single shared number object that Opacity returns for every instance whose dictionary lacks
    /// the entry.
    /// </summary>
    private static INumericValue DefaultOpacity = PdfObjectFactory.CreateNumber(1);
    public INamedValueMap GetStateDictionary()
    {
        return __na9da9eac0c02df734c1add76();
    }
    /// <summary>
    /// These getters read with GetChild and convert the result; unlike Opacity, they have no
    /// fallback for a missing key.
    /// </summary>
    public INumericValue LineWidth()
    {
        return GetStateDictionary().GetChild(StringDecoder2.GetString(1581180414)).GetSm();
    }
    /// <summary>
    /// Each setter stores through AddChild under the same key the constructor used.
    /// </summary>
    public void SetLineWidth(INumericValue value)
    {
        GetStateDictionary().AddChild(StringDecoder2.GetString(1581180414), (IStreamObject)value);
    }
    public INumericValue LineCap()
    {
        return GetStateDictionary().GetChild(StringDecoder2.GetString(1580565978)).GetSm();
    }
    public void SetLineCap(INumericValue value)
    {
        GetStateDictionary().AddChild(StringDecoder2.GetString(1580565978), (IStreamObject)value);
    }
    public IMutableNodeList DashPattern()
    {
        return GetStateDictionary().GetChild(StringDecoder2.GetString(1580565810)).GetSdl();
    }
    public void SetDashPattern(IMutableNodeList value)
    {
        GetStateDictionary().AddChild(StringDecoder2.GetString(1580565810), (IStreamObject)value);
    }
    public INumericValue LineJoin()
    {
        return GetStateDictionary().GetChild(StringDecoder2.GetString(1580565986)).GetSm();
    }
    public void SetLineJoin(INumericValue value)
    {
        GetStateDictionary().AddChild(StringDecoder2.GetString(1580565986), (IStreamObject)value);
    }
    public INumericValue MiterLimit()
    {
        return GetStateDictionary().GetChild(StringDecoder2.GetString(1580565802)).GetSm();
    }
    public void SetMiterLimit(INumericValue value)
    {
        GetStateDictionary().AddChild(StringDecoder2.GetString(1580565802), (IStreamObject)value);
    }
    public INumericValue Flatness()
    {
        return GetStateDictionary().GetChild(StringDecoder2.GetString(1580565994)).GetSm();
    }
    public void SetFlatness(INumericValue value)
    {
        GetStateDictionary().AddChild(StringDecoder2.GetString(1580565994), (IStreamObject)value);
    }
    public INumericValue Alpha()
    {
        return GetStateDictionary().GetChild(StringDecoder2.GetString(1580565898)).GetSm();
    }
    public void SetAlpha(INumericValue value)
    {
        GetStateDictionary().AddChild(StringDecoder2.GetString(1580565898), (IStreamObject)value);
    }
    public INumericValue Opacity()
    {
        // Falls back to 1 when the key is missing, matching the value the constructor stores.
        if (!GetStateDictionary().ContainsKey(StringDecoder2.GetString(1580727666)))
        {
            return DefaultOpacity;
        }
        return GetStateDictionary().GetChild(StringDecoder2.GetString(1580727666)).GetSm();
    }
    public void SetOpacity(INumericValue value)
    {
        GetStateDictionary().AddChild(StringDecoder2.GetString(1580727666), (IStreamObject)value);
    }
}
internal sealed partial class LineCapState : OperatorBase
{
    private LineCapKind2 _capStyle;
    /// <summary>
    /// Chains to the parameterless constructor before storing the cap style.
    /// </summary>
    public LineCapState(LineCapKind2 capStyle) : this()
    {
        SetCapStyle(capStyle);
    }
    public LineCapKind2 GetCapStyle()
    {
        return _capStyle;
    }
    private void SetCapStyle(LineCapKind2 capStyle)
    {
        _capStyle = capStyle;
    }
    /// <summary>
    /// Exactly one operand is accepted and cast straight to the enum. Any other count clears
    /// enabled and keeps the previous cap style.
    /// </summary>
    public override void SetOperators(IList<PdfValue> operands)
    {
        if (operands.Count == 1)
        {
            SetCapStyle((LineCapKind2)operands[0].GetInt());
            return;
        }
        enabled = false;
    }
    /// <summary>
    /// Writes the enum's integer value as the operand, matching how SetOperators reads it.
    /// </summary>
    protected override void WriteOperands(IByteWriter writer)
    {
        WriteInt(writer, (int)GetCapStyle());
    }
    /// <summary>
    /// Applies the cap style to the node taken from the renderer's canvas.
    /// </summary>
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        IDocumentNode5 node = renderer.GetCanvas().__ne9ceac9640246c4a1f0fa180();
        node.__n7f5feca6ff25b5cda0a6a277(GetCapStyle());
    }
    public override Operator GetOperator(int index)
    {
        return new Operators.SetLineCap(index, this);
    }
    /// <summary>
    /// Emits the numeric cap value, a space, then the operator name; a cap value of 2 goes through
    /// FormatReal(2) before the name is appended.
    /// </summary>
    public override void AppendTo(StringBuilder builder)
    {
        builder.Append(OperatorBase.FormatReal((int)GetCapStyle())).Append(' ');
        builder.Append(GetName());
    }
}
/// <summary>
/// Exception that carries a key and a value; both fields are public and can be changed after
/// construction.
/// </summary>
internal sealed class ResourceReference3 : ScriptException2
{
    public string Key;
    public string Value;
    public ResourceReference3(IRowCounter counter, string key, string value) : base(counter)
    {
        Key = key;
        Value = value;
    }
    /// <summary>
    /// Joins three decoded text pieces around the key and value, in the order text, key, text,
    /// value, text.
    /// </summary>
    public override string ToString()
    {
        string[] parts = new string[5];
        parts[0] = StringDecoder2.GetString(1580709496);
        parts[1] = Key;
        parts[2] = StringDecoder2.GetString(1580709400);
        parts[3] = Value;
        parts[4] = StringDecoder2.GetString(1580709395);
        return string.Concat(parts);
    }
}
internal sealed class ResourceOperator : ModelBase
{
    /// <summary>
    /// Stores the name and element in base members and marks the operator active.
    /// </summary>
    public ResourceOperator(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
        isActive = true;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
/// <summary>
/// Parser that claims strings starting with one decoded prefix and passes on the part from the
/// first brace delimiter.
/// </summary>
internal sealed class PrefixHandler5 : LocalizedParser
{
    public override bool CanParse(string a)
    {
        return a.StartsWith(StringDecoder2.GetString(1579593134));
    }
    /// <summary>
    /// Always returns null. The substring from the delimiter index onward goes to
    /// __n323eae652a9aad5cdad4f7da instead of being returned.
    /// </summary>
    public override ParseResult Parse(string a)
    {
        int b = LayoutUtils.IndexOfNthDelimiter(a, LayoutUtils.DelimiterPair.Braces, 1);
        __n323eae652a9aad5cdad4f7da(a.Substring(b));
        return null;
    }
    /// <summary>
    /// Registers under the same prefix that CanParse tests; Dictionary.Add throws ArgumentException
    /// if that key is already present.
    /// </summary>
    internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> a)
    {
        a.Add(StringDecoder2.GetString(1579593134), this);
    }
}
/// <summary>
/// Parser that turns text, optionally split at braces, into parse elements. It either returns one
/// combined element or adds a group to the context.
/// </summary>
internal sealed class CompoundHandler : LocalizedParser
{
    /// <summary>
    /// Anything that is not a delimited literal is accepted; a delimited literal is accepted only
    /// when the Source flag is set.
    /// </summary>
    public override bool CanParse(string a)
    {
        if (!LayoutUtils.IsDelimitedLiteral(a))
        {
            return true;
        }
        return Source.__n60636f7c33b35b6c8b30c003();
    }
    /// <summary>
    /// The input goes to Source first, and the flag later read from Source decides whether the text
    /// is split.
    /// </summary>
    public override ParseResult Parse(string a)
    {
        Source.__n22607c437e2e8033d932feab(a);
        // When the context check fails, the handler calls __n323eae652a9aad5cdad4f7da with null
        // and returns null without parsing.
        if (!Context.__n0b2fb51c85b8e23c6b7f887f())
        {
            __n323eae652a9aad5cdad4f7da(null);
            return null;
        }
        TextFlowBuilder parser = new TextFlowBuilder(Context);
        List<ParseResult> list = new List<ParseResult>();
        string[] array;
        int i;
        if (!Source.__n60636f7c33b35b6c8b30c003())
        {
            // Splitting on both braces turns "a{b}c" into "a", "b", "c", and turns "{b}" into "",
            // "b", "" before empty strings are removed.
            array = a.Split(new char[]
            {
                '{',
                '}'
            }
            );
            LayoutUtils.RemoveEmptyStrings(array);
            // Pieces are parsed in order, and the last one is parsed after the loop with the same
            // flag, so every piece contributes.
            for (i = 0; i < array.Length - 1; i++)
            {
                list.AddRange(parser.ParseElements(array[i], Source.__n60636f7c33b35b6c8b30c003()));
            }

            list.AddRange(parser.ParseElements(array[array.Length - 1], Source.__n60636f7c33b35b6c8b30c003()));

        }
        else
        {
            list.AddRange(parser.ParseElements(a, Source.__n60636f7c33b35b6c8b30c003()));
        }

        ParseResult element = null;
        if (list.Count > 0)
        {
            // The context receives the list before NullSegment and Node9 items are filtered out
            // below.
            if (!Source.__nb764e16f18369f220e1be9e8())
            {
                Context.__n67206bf16080d96ac3d76d42(list);
            }

            LayoutUtils.RemoveItemsOfType(list, typeof(NullSegment));
            LayoutUtils.RemoveItemsOfType(list, typeof(Node9));
            if (list.Count > 0)
            {
                // Only this branch sets element. In the other branch the group is added to the
                // context's collection and null is returned.
                if (!Context.__n74ef283e775b4655a4fe4aef() && !Context.__n983b5229357656f700594fe6())
                {
                    element = SharedState.GetInstance().GetProvider().__ncb72f4f1a6b4b3731fb84a88(list.ToArray());
                }
                else
                {
                    ParseResult cell = ShapeOps.MakeGroup(Context, list.ToArray());
                    Context.__nd1f6d890bc1cddfa42c1ca1d().Add(cell);
                }
            }
        }

        // Like the early exit, every later path ends by calling this with null before returning.
        __n323eae652a9aad5cdad4f7da(null);
        return element;
    }
}
