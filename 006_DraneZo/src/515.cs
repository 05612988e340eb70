/*
 * Small internal helpers for a document and rendering pipeline. Two block providers return tables
 * and child glyph nodes. A signature settings holder is converted to a core signature. Stack-based
 * operators read operands from an EvalStack and either push a result or report an error object,
 * always returning true. A binary entry table is read and written in two fixed passes. A
 * calibrated color converter falls back to a matrix pipeline when its solver fails, and a font
 * loader scans a whole stream with a regex to name the font.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ProviderBinding : IBlockProvider
{
    private Provider provider;

    internal Provider GetProvider()
    {
        return provider;
    }

    internal void SetProvider(Provider a)
    {
        provider = a;
    }

    /// <summary>
    /// Returns no tables; only the glyph list carries content.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[0];
    }

    public ChildNode[] GetGlyphs()
    {
        var array = new ChildNode[1];
        // A single child node wraps the stored provider; a null provider passes through the
        // interface cast as null.
        array[0] = new ChildNode(StringTable5.Lookup(-844883722), StringTable5.Lookup(-845108376), (IBlockProvider)provider, StringTable5.Lookup(-845107458));
        return array;
    }
}

internal sealed class OptionsHolder : IBlockProvider
{
    private string optionText = string.Empty;

    internal string GetOptionText()
    {
        return optionText;
    }

    internal void SetOptionText(string a)
    {
        optionText = a;
    }

    public QualifiedName2[] GetTables()
    {
        var list = new List<QualifiedName2>();
        // Leading or trailing spaces add an extra prefixed name entry ahead of the value entry.
        // For example " a" yields two entries, while "a" or an empty string yields one.
        if (optionText.Length > 0 && (optionText[0] == ' ' || optionText[optionText.Length - 1] == ' '))
        {
            var name = new QualifiedName2(StringTable5.Lookup(-844727106), StringTable5.Lookup(-844736011));
            name.SetPrefix(StringTable5.Lookup(-844734444));
            list.Add(name);
        }

        // The value entry is always added, even for empty text.
        list.Add(new QualifiedName2(StringTable5.Lookup(-844717881), optionText));
        return list.ToArray();
    }

    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[0];
    }
}

internal sealed class SignatureInfo
{
    private System.Security.Cryptography.X509Certificates.X509Certificate2 certificate;

    private string reason;

    private string location;

    private Aspose.TeX.Presentation.Pdf.PdfDigitalSignatureHashAlgorithm hashAlgorithm;

    /// <summary>
    /// The constructor always overwrites this default.
    /// </summary>
    private DateTime timestamp = DateTime.MinValue;

    public SignatureInfo(System.Security.Cryptography.X509Certificates.X509Certificate2 a, string b, string c, DateTime d, Aspose.TeX.Presentation.Pdf.PdfDigitalSignatureHashAlgorithm e)
    {
        certificate = a;
        reason = b;
        location = c;
        timestamp = d;
        hashAlgorithm = e;
    }

    public System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificate()
    {
        return certificate;
    }

    public void SetCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 a)
    {
        certificate = a;
    }

    public string GetReason()
    {
        return reason;
    }

    public void SetReason(string a)
    {
        reason = a;
    }

    public string GetLocation()
    {
        return location;
    }

    public void SetLocation(string a)
    {
        location = a;
    }

    public DateTime GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(DateTime a)
    {
        timestamp = a;
    }

    public Aspose.TeX.Presentation.Pdf.PdfDigitalSignatureHashAlgorithm GetHashAlgorithm()
    {
        return hashAlgorithm;
    }

    public void SetHashAlgorithm(Aspose.TeX.Presentation.Pdf.PdfDigitalSignatureHashAlgorithm a)
    {
        hashAlgorithm = a;
    }

    internal SignatureCore ToSignatureCore()
    {
        // The hash algorithm is mapped between the two enums by member name, not numeric value. An
        // undefined value gives a null name, so Enum.Parse throws ArgumentNullException. A name
        // missing from the core enum throws ArgumentException.
        return new SignatureCore(certificate, reason, location, timestamp, (Aspose.Rendering.Pdf.PdfDigitalSignatureHashAlgorithmCore)Enum.Parse(typeof(Aspose.Rendering.Pdf.PdfDigitalSignatureHashAlgorithmCore), Enum.GetName(typeof(Aspose.TeX.Presentation.Pdf.PdfDigitalSignatureHashAlgorithm), hashAlgorithm)));
    }
}

internal static class CharCase
{
    /// <summary>
    /// Invariant culture keeps results independent of the current thread culture, for example the
    /// Turkish dotted and dotless i.
    /// </summary>
    public static char ToInvariantUpper(char a)
    {
        return char.ToUpper(a, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static char ToInvariantLower(char a)
    {
        return char.ToLower(a, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static bool IsPrivateUse(char a)
    {
        return char.GetUnicodeCategory(a) == System.Globalization.UnicodeCategory.PrivateUse;
    }
}

internal abstract class ElementBase13 : ElementBase16
{
    private ElementOwner owner;

    /// <summary>
    /// The list reference never changes, and GetItems hands out this same list, so callers can add
    /// to or remove from it directly.
    /// </summary>
    private readonly IList<RequestOptions> items = new List<RequestOptions>();

    public ElementBase13(ElementOptions a)
        : base(a)
    {
    }

    public ElementOwner GetOwner()
    {
        return owner;
    }

    protected void SetOwner(ElementOwner a)
    {
        owner = a;
    }

    public IList<RequestOptions> GetItems()
    {
        return items;
    }

    /// <summary>
    /// The default does nothing and returns null; derived classes may override it.
    /// </summary>
    public virtual object HandleCall(object a, object[] b)
    {
        return null;
    }
}

internal sealed class NoOpRule : ResourceBase
{
    public NoOpRule(string a, ActionBase3 b)
    {
        ancq = a;
        anco = b;
    }

    /// <summary>
    /// Both hooks are empty, so this rule only records its name and action.
    /// </summary>
    public override void OnAttach(ActionBase3 a)
    {
    }

    public override void Evaluate()
    {
    }
}

/// <summary>
/// Immutable value: changing the node means building a new instance through WithNode, which keeps
/// all three flags.
/// </summary>
internal struct LayoutFlags2
{
    public readonly Value2 node;

    public readonly bool isFirst;

    public readonly bool isLast;

    public readonly bool isHidden;

    public LayoutFlags2(Value2 a, bool b, bool c, bool d)
    {
        node = a;
        isFirst = b;
        isLast = c;
        isHidden = d;
    }

    public LayoutFlags2 WithNode(Value2 a)
    {
        return new LayoutFlags2(a, isFirst, isLast, isHidden);
    }

    public bool HasNode()
    {
        return node != null;
    }
}

internal sealed class EntryTable : RecordBase
{
    private short count;

    private List<StreamState> entries = new List<StreamState>();

    public List<StreamState> GetEntries()
    {
        return entries;
    }

    /// <summary>
    /// Reads all headers before any block data. Each header's block array length, set while reading
    /// the header, decides how many FontTable2 records follow for it in the second pass. Entries
    /// are appended to the existing list, and a zero or negative count reads no headers.
    /// </summary>
    protected override void ReadPayload(System.IO.BinaryReader a)
    {
        count = a.ReadInt16();
        var index = 0;
        while (index < count)
        {
            var state = new StreamState();
            state.__ncc97784028a2a2ffc65b1930(a);
            entries.Add(state);
            index++;
        }

        foreach (var entry in entries)
        {
            index = 0;
            while (index < entry.GetBlocks().Length)
            {
                var table = new FontTable2();
                table.__ncc97784028a2a2ffc65b1930(a);
                entry.GetBlocks()[index] = table;
                index++;
            }
        }
    }

    protected override void WritePayload(System.IO.BinaryWriter a)
    {
        // The count is written as a short, so the layout matches ReadPayload: count, every header,
        // then every entry's blocks in the same order.
        a.Write((short)entries.Count);
        foreach (var entry in entries)
        {
            entry.__ne615c8d6406eccdde53b4a9c(a);
        }

        foreach (var entry in entries)
        {
            var index = 0;
            while (index < entry.GetBlocks().Length)
            {
                entry.GetBlocks()[index].__ne615c8d6406eccdde53b4a9c(a);
                index++;
            }
        }
    }
}

[Serializable]
internal sealed class SerializableCallRule : RuleSetProvider
{
    private bool initialized;

    public SerializableCallRule()
    {
        // A new instance always sees false here, so Initialize runs once per construction.
        if (!initialized)
        {
            Initialize();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-845014512);
    }

    private void Initialize()
    {
        // Declares a single operand type for this rule.
        coxn = new Type[1] { typeof(DocumentItem) };
    }

    public override bool ThrowNotSupported(EvalStack a)
    {
        // Looks the key from the stack up in the session state. A missing value reports an
        // EmptyResultMarker error instead of pushing, and true is returned either way.
        var key = a.__na363f19c2920322cc5935102();
        var value = a.GetSessionState().__n9a0d9fd3ac304872dc04794c(key);
        if (value == null)
        {
            DocumentItem.ReportError(a, new EmptyResultMarker());
        }
        else
        {
            a.Push(value);
        }

        return true;
    }
}

[Serializable]
internal sealed class ConcatOperator : ArrayCommandBase
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844991044);
    }

    public override bool Apply(EvalStack a)
    {
        // Dispatches on operand types. In the two-operand forms the first value read is the
        // destination and the second is the source.
        if (a.MatchesTypes(typeof(IntegerValue)))
        {
            var count = a.PeekAsIntValue().GetInt();
            // The count must lie between zero and the bound the stack reports. Otherwise an error
            // is reported and nothing is pushed.
            if (count < 0 || count > a.__n4b9d7ac4fde589550bc03fb9())
            {
                DocumentItem.ReportError(a, new DisplayNameProvider());
            }
            else
            {
                a.PushCloneRange(count);
            }
        }
        else if (a.MatchesTypes(typeof(ValueList3), typeof(ValueList3)))
        {
            var target = a.PeekAsOperation();
            var source = a.PeekAsOperation();
            int index;
            // A destination shorter than the source is an error, with one exception: a 256-item
            // destination with a 257-item source. There only the first 256 items are copied and a
            // 256-item slice is pushed.
            if (target.Size() < source.Size())
            {
                if (target.Size() == 256 && source.Size() == 257)
                {
                    index = 0;
                    while (index < 256)
                    {
                        target.Set(index, source.GetItem(index));
                        index++;
                    }

                    if (target is ArrayNode)
                    {
                        a.Push(((ArrayNode)(object)target).Slice2(0, 256));
                    }
                    else
                    {
                        a.Push(target.Slice(0, 256));
                    }
                }
                else
                {
                    DocumentItem.ReportError(a, new DisplayNameProvider());
                }
            }
            else
            {
                // Overwrites the destination from index 0 and pushes only the copied prefix. For
                // example, a 5-item destination and a 3-item source give a 3-item slice whose
                // items are the source's.
                index = 0;
                while (index < source.Size())
                {
                    target.Set(index, source.GetItem(index));
                    index++;
                }

                if (target is ArrayNode)
                {
                    a.Push(((ArrayNode)(object)target).Slice2(0, source.Size()));
                }
                else
                {
                    a.Push(target.Slice(0, source.Size()));
                }
            }
        }
        else if (a.MatchesTypes(typeof(ConfigSection), typeof(ConfigSection)))
        {
            var target = a.PeekAsBinding();
            var source = a.PeekAsBinding();
            // When the source is a FontMap, the destination read from the stack is discarded and a
            // fresh FontMap sized to the source's node count receives the entries.
            if (source is FontMap)
            {
                target = new FontMap(new OrderedMap<DocumentItem, DocumentItem>(source.NodeCount()), a.IsBusy());
            }

            source.CopyEntriesTo(target);
            a.Push(target);
        }
        else if (a.MatchesTypes(typeof(TextSegment6), typeof(TextSegment6)))
        {
            var target = a.PeekAsArrayRef();
            var source = a.PeekAsArrayRef();
            // Character copy follows the same rule as the list case, without the 256/257
            // exception.
            if (target.GetCount() < source.GetCount())
            {
                DocumentItem.ReportError(a, new DisplayNameProvider());
            }
            else
            {
                int index = 0;
                while (index < source.GetCount())
                {
                    target.SetCharAt(index, source.GetCharAt(index));
                    index++;
                }

                a.Push(target.Slice(0, source.GetCount()));
            }
        }
        else if (a.MatchesTypes(typeof(CanvasState2), typeof(CanvasState2)))
        {
            var target = a.PeekAsStackNode();
            var source = a.PeekAsStackNode();
            source.CopyTo(target);
            a.Push(target);
        }
        else
        {
            // Any other operand combination reports UnsupportedError.
            DocumentItem.ReportError(a, new UnsupportedError());
        }

        return true;
    }
}

internal sealed class CalibratedRgbConverter : ShadingBase
{
    private ValueList3 sourceMatrix;

    private ValueList3 offsetMatrix;

    private ValueList3 conversionMatrix;

    public ValueList3 GetSourceMatrix()
    {
        return sourceMatrix;
    }

    public void SetSourceMatrix(ValueList3 a)
    {
        sourceMatrix = a;
    }

    public ValueList3 GetOffsetMatrix()
    {
        return offsetMatrix;
    }

    public void SetOffsetMatrix(ValueList3 a)
    {
        offsetMatrix = a;
    }

    public ValueList3 GetConversionMatrix()
    {
        return conversionMatrix;
    }

    public void SetConversionMatrix(ValueList3 a)
    {
        conversionMatrix = a;
    }

    public override System.Drawing.Color Evaluate(double[] a, ColorTransform b, EvalStack c)
    {
        // Exactly three input components are required; null or any other length throws.
        if (a == null || a.Length != 3)
        {
            throw new ArgumentException(StringTable5.Lookup(-845032254));
        }

        // The solver is built lazily on first use and then reused.
        if (akrd == null)
        {
            akrd = new BlockSolver(3, akrc);
        }

        var input = new float[3]
        {
            (float)a[0],
            (float)a[1],
            (float)a[2]
        };
        var output = new float[3];
        // The manual pipeline runs only when the solver reports failure. The final output is
        // always built from the output array.
        if (!akrd.cand(input, output))
        {
            // Each input is clamped to a range stored as a pair in the source matrix: indexes 0-1,
            // 2-3 and 4-5.
            var x = Clamp(a[0], sourceMatrix.GetDouble(0), sourceMatrix.GetDouble(1));
            var y = Clamp(a[1], sourceMatrix.GetDouble(2), sourceMatrix.GetDouble(3));
            var z = Clamp(a[2], sourceMatrix.GetDouble(4), sourceMatrix.GetDouble(5));
            var first = x;
            var second = y;
            var third = z;
            // Per-component functions apply only when the offset matrix has exactly three entries.
            // Otherwise the clamped values pass through unchanged.
            if (offsetMatrix != null && offsetMatrix.Length == 3)
            {
                first = ApplyFunctions(x, (ValueList3)offsetMatrix.GetItem(0), c);
                second = ApplyFunctions(y, (ValueList3)offsetMatrix.GetItem(1), c);
                third = ApplyFunctions(z, (ValueList3)offsetMatrix.GetItem(2), c);
            }

            // The 3x3 matrix is read with each component's coefficients three indexes apart. With
            // 1 at indexes 0, 4 and 8 and 0 elsewhere, u, v and w equal first, second and third.
            var u = first * conversionMatrix.GetDouble(0) + second * conversionMatrix.GetDouble(3) + third * conversionMatrix.GetDouble(6);
            var v = first * conversionMatrix.GetDouble(1) + second * conversionMatrix.GetDouble(4) + third * conversionMatrix.GetDouble(7);
            var w = first * conversionMatrix.GetDouble(2) + second * conversionMatrix.GetDouble(5) + third * conversionMatrix.GetDouble(8);
            // Second stage mirrors the first: clamp to pairs from firstFunction, optionally apply
            // secondFunction, then multiply by the thirdFunction matrix.
            u = Clamp(u, firstFunction.GetDouble(0), firstFunction.GetDouble(1));
            v = Clamp(v, firstFunction.GetDouble(2), firstFunction.GetDouble(3));
            w = Clamp(w, firstFunction.GetDouble(4), firstFunction.GetDouble(5));
            var p = u;
            var q = v;
            var r = w;
            if (secondFunction != null && secondFunction.Length == 3)
            {
                p = ApplyFunctions(u, (ValueList3)secondFunction.GetItem(0), c);
                q = ApplyFunctions(v, (ValueList3)secondFunction.GetItem(1), c);
                r = ApplyFunctions(w, (ValueList3)secondFunction.GetItem(2), c);
            }

            var red = p * thirdFunction.GetDouble(0) + q * thirdFunction.GetDouble(3) + r * thirdFunction.GetDouble(6);
            var green = p * thirdFunction.GetDouble(1) + q * thirdFunction.GetDouble(4) + r * thirdFunction.GetDouble(7);
            var blue = p * thirdFunction.GetDouble(2) + q * thirdFunction.GetDouble(5) + r * thirdFunction.GetDouble(8);
            // The transform writes its converted color into the output array.
            b.axrb(new float[3]
            {
                (float)red,
                (float)green,
                (float)blue
            }, output);
        }

        return ColorConvert.FromRgbFloats(output[0], output[1], output[2]);
    }

    public override object CreateInstance()
    {
        var copy = new CalibratedRgbConverter(akra, akrc);
        // Each list is replaced by its Clone() result rather than shared by reference, and null
        // lists stay null in the copy.
        copy.awab = (ValueList3)awab.Clone();
        if (sourceMatrix != null)
        {
            copy.sourceMatrix = (ValueList3)sourceMatrix.Clone();
        }

        if (offsetMatrix != null)
        {
            copy.offsetMatrix = (ValueList3)offsetMatrix.Clone();
        }

        if (conversionMatrix != null)
        {
            copy.conversionMatrix = (ValueList3)conversionMatrix.Clone();
        }

        if (firstFunction != null)
        {
            copy.firstFunction = (ValueList3)firstFunction.Clone();
        }

        if (secondFunction != null)
        {
            copy.secondFunction = (ValueList3)secondFunction.Clone();
        }

        if (thirdFunction != null)
        {
            copy.thirdFunction = (ValueList3)thirdFunction.Clone();
        }

        if (awac != null)
        {
            copy.awac = (ValueList3)awac.Clone();
        }

        return copy;
    }
}

internal sealed class PercentageRule : ResourceBase
{
    private string keywords = StringTable5.Lookup(-844703165);

    public PercentageRule(string a, ActionBase3 b)
    {
        ancq = a;
        anco = b;
        anct = false;
        ancp = StringTable5.Lookup(-844703343);
    }

    public override void OnAttach(ActionBase3 a)
    {
    }

    public override void Evaluate()
    {
        // Defaults the result to the preset value, which stays when no branch below applies.
        ancr = ancp;
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844703143));
        }
        else if (StreamCopier.bequ(ancq, StringTable5.Lookup(-844751658), true))
        {
            // The lookup text is stripped out and the remainder is parsed as an integer percent; a
            // non-integer remainder makes Convert.ToInt32 throw.
            var percent = Convert.ToInt32(ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
            var text = DocumentLoader2.GetStyleValue(anco, StringTable5.Lookup(-844703143));
            if (StreamCopier.beqi(text) && DocumentLoader2.IsNumericValue(text))
            {
                // Scales the style value by the percent. Math.Round on decimal rounds halves to
                // even, so text 25 at 50 percent gives 12.5, which becomes 12.
                ancr = Convert.ToString(Math.Round(Convert.ToDecimal(text) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100))));
            }
        }
        else if (StreamCopier.bequ(keywords, string.Format(StringTable5.Lookup(-844709192), ancq), true))
        {
            // When the StreamCopier check of the keywords against the formatted value passes, the
            // value is kept as given.
            ancr = ancq;
        }
        else if (DocumentLoader2.IsNumericValue(ancq))
        {
            ancr = Formatter.cung(StringTable5.Lookup(-844703143), ancq).ToString();
        }
    }
}

internal sealed class FontNameLoader : IValueTransform
{
    private IDataSource2 source;

    private FontFile3 fontFile;

    /// <summary>
    /// Compiled once and shared by all instances. Load reads a named group from its first match.
    /// </summary>
    private static System.Text.RegularExpressions.Regex namePattern = new System.Text.RegularExpressions.Regex(StringTable5.Lookup(-844779138), System.Text.RegularExpressions.RegexOptions.Compiled);

    public FontFile3 Transform(IDataSource2 a)
    {
        try
        {
            // The source is kept in a field because Load reads it from there. Transform must set
            // it before Load runs.
            source = a;
            Prepare();
            Load();
            return fontFile;
        }
        catch (FatalException)
        {
            // FatalException propagates unchanged; every other exception is wrapped with the
            // original as inner exception.
            throw;
        }
        catch (System.Exception ex)
        {
            throw new RenderException2(StringTable5.Lookup(-844882628), ex);
        }
    }

    private void Prepare()
    {
    }

    private void Load()
    {
        System.IO.Stream stream;
        var name = string.Empty;
        stream = source.__n2966e353edb05252e688cd4d();

        try
        {
            // Rewinds and reads the whole stream. The loop handles partial reads and stops early
            // if Read returns 0, leaving unread bytes as zero. The length is cast to int for the
            // buffer size.
            stream.Position = 0L;
            var buffer = new byte[(int)stream.Length];
            var total = 0;
            int read;
            while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
            {
                total += read;
            }
            // ASCII decoding turns bytes above 127 into '?', so the pattern sees only ASCII text.
            var input = Encoding.ASCII.GetString(buffer);
            var matches = namePattern.Matches(input);
            if (matches.Count > 0)
            {
                // Without a match the name stays empty, and the font file is still created with
                // that empty name.
                name = matches[0].Groups[StringTable5.Lookup(-844749392)].Value;
            }

            fontFile = new FontFile3(name, name, FontFormat2.Type1, new ResourceKey2(source));
        }
        finally
        {
            // The stream is closed only when the source's check returns true; otherwise it is left
            // open.
            if (source != null && source.__ncc88cbd73cfcf9023e65c39e())
            {
                stream.Close();
            }
        }
    }
}
