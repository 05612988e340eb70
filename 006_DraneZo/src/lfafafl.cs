/*
 * Collects files, images, media and HTML pages as text entries in a sink, and the mode decides
 * how. Client mode returns image and file data formatted inline instead of writing it. Client and
 * Server modes are deferred: HTML page values are queued, and each one is written only when
 * AddStreamMedia supplies text that replaces a placeholder in it. Range mode writes at once. A
 * key/value cache and a shared header, whose prefix follows the mode, complete the codec.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

internal sealed class TranslationWriter : ITextCodec
{
    /// <summary>
    /// ValidateName rejects any name containing one of these characters.
    /// </summary>
    protected static readonly char[] invalidNameChars = new char[] { '"' };

    private readonly ISink sink;
    /// <summary>
    /// Names already sent by WriteEntry; a repeated name returns early without adding another
    /// entry.
    /// </summary>
    private readonly List<string> writtenNames = new List<string>();
    /// <summary>
    /// Paired with pendingNames: PrepareValue queues the value and EnqueueValue queues its name,
    /// and WriteSegment dequeues them together.
    /// </summary>
    private readonly Queue<string> pendingValues = new Queue<string>();
    private readonly Queue<string> pendingNames = new Queue<string>();
    /// <summary>
    /// The first value stored for a key wins, because SetValue ignores keys already present.
    /// </summary>
    private readonly Dictionary<string, string> cache = new Dictionary<string, string>();
    private readonly Encoding encoding;
    private readonly PathParts header;
    internal int[] offsets;
    /// <summary>
    /// Drives IsInline and IsDeferred; values other than Client, Server and Range make both throw
    /// ApplicationException.
    /// </summary>
    internal ChangeMode mode;

    internal TranslationWriter(Encoding encoding, ISink sink)
    {
        this.sink = sink;
        this.encoding = encoding;
        var parts = new PathParts(StringDecoder2.GetString(1580216434));
        parts.SetPrefix(IsDeferred(mode) ? null : StringDecoder2.GetString(1580722265));
        header = parts;
    }

    /// <summary>
    /// On a miss, value is left as the caller passed it.
    /// </summary>
    bool ITextCodec.TryGetValue(string key, ref string value)
    {
        if (cache.ContainsKey(key))
        {
            value = cache[key];
            return true;
        }
        return false;
    }

    void ITextCodec.SetValue(string key, string value)
    {
        if (!cache.ContainsKey(key))
            cache.Add(key, value);
    }

    string ITextCodec.AddStreamFile(Stream stream, string name)
    {
        return WriteEntry(Convert.ToBase64String(StreamHelpers.ReadAllBytes(stream)), name);
    }

    string ITextCodec.AddImageBytes(byte[] data, ImageFormat5 format, string name)
    {
        return WriteEncodedEntry(Convert.ToBase64String(data), format, name, WriteOption.Normal);
    }

    /// <summary>
    /// Same as AddImageBytes, except the Escaped option runs the returned name through
    /// NormalizeName.
    /// </summary>
    string ITextCodec.AddImageReference(byte[] data, ImageFormat5 format, string name)
    {
        return WriteEncodedEntry(Convert.ToBase64String(data), format, name, WriteOption.Escaped);
    }

    /// <summary>
    /// Returns a clone rather than the shared header whose prefix FormatIndexed and TakeResult
    /// change.
    /// </summary>
    PathParts ITextCodec.CreateHeader()
    {
        return (PathParts)header.Clone();
    }

    void ITextCodec.AddStreamMedia(Stream stream, string name)
    {
        WriteSegment(StreamHelpers.ReadAllText(stream, encoding), name);
    }

    string ITextCodec.AddHtmlPage(Stream stream, string name)
    {
        return EnqueueValue(StreamHelpers.ReadAllText(stream, encoding), name);
    }

    string ITextCodec.GetBaseUrl()
    {
        return TakeResult();
    }

    string ITextCodec.FormatCellRef(int row, int column)
    {
        return FormatIndexed(row, column);
    }

    /// <summary>
    /// Inline mode returns formatted data without touching the sink or writtenNames. A duplicate
    /// name returns before validation. The suffix check lengthens only the entry name handed to the
    /// sink; the caller gets the name as validated.
    /// </summary>
    internal string WriteEntry(string data, string name)
    {
        if (IsInline(mode))
            return FormatInline(StringDecoder2.GetString(1580375112), data);
        if (writtenNames.Contains(name))
            return name;
        ValidateName(ref name);
        writtenNames.Add(name);
        var entryName = name;
        if (entryName.EndsWith(StringDecoder2.GetString(1580698110)))
            entryName += StringDecoder2.GetString(1580216351);
        sink.Add(new ConstantFunctionInfo(data, entryName, encoding));
        return name;
    }

    /// <summary>
    /// The sink receives the name as passed, while validation and normalization affect only the
    /// returned name.
    /// </summary>
    internal string WriteEncodedEntry(string data, ImageFormat5 format, string name, WriteOption option)
    {
        string formatName = GetFormatName(format);
        if (IsInline(mode))
            return FormatInline(formatName, data);
        sink.Add(new NamedTextStream(data, name, formatName, encoding));
        ValidateName(ref name);
        if (option == WriteOption.Escaped)
            name = NormalizeName(name);
        return name;
    }

    /// <summary>
    /// In deferred mode, this data replaces the placeholder in every queued value, and each value
    /// is written with its paired name. E.g. two AddHtmlPage calls and then one AddStreamMedia
    /// write both pages with the same data. Otherwise the data is written directly.
    /// </summary>
    internal void WriteSegment(string data, string name)
    {
        if (IsDeferred(mode))
        {
            while (pendingValues.Count > 0)
            {
                var value = pendingValues.Dequeue().Replace(StringDecoder2.GetString(1580216365), data);
                WriteUnsupported(value, pendingNames.Dequeue());
            }
        }
        else
            sink.Add(new DefaultDescriptor5(data, name, encoding));
    }

    /// <summary>
    /// Outside deferred mode the value is also written at once. In deferred mode only the name is
    /// returned, and writing waits for WriteSegment.
    /// </summary>
    internal string EnqueueValue(string data, string name)
    {
        string value = PrepareValue(data);
        pendingNames.Enqueue(name);
        if (!IsDeferred(mode))
            return WriteUnsupported(value, name);
        return name;
    }

    /// <summary>
    /// Maps each of the eight formats to its name; any other value throws.
    /// </summary>
    private static string GetFormatName(ImageFormat5 format)
    {
        switch (format)
        {
            case ImageFormat5.Bitmap:
                return StringDecoder2.GetString(1580723857);
            case ImageFormat5.Gif:
                return StringDecoder2.GetString(1580723841);
            case ImageFormat5.Jpeg:
                return StringDecoder2.GetString(1580723888);
            case ImageFormat5.Png:
                return StringDecoder2.GetString(1580723872);
            case ImageFormat5.Pt:
                return StringDecoder2.GetString(1580722496);
            case ImageFormat5.Svg:
                return StringDecoder2.GetString(1580216375);
            case ImageFormat5.Tiff:
                return StringDecoder2.GetString(1580216519);
            case ImageFormat5.Gdi:
                return StringDecoder2.GetString(1580688911);
        }
        throw new System.ApplicationException(StringDecoder2.GetString(1580216534));
    }

    /// <summary>
    /// Swaps one token for another, but leaves names that already contain the replacement token
    /// unchanged.
    /// </summary>
    private static string NormalizeName(string name)
    {
        if (!name.Contains(StringDecoder2.GetString(1580707030)))
            return name;
        if (name.Contains(StringDecoder2.GetString(1580669167)))
            return name;
        return name.Replace(StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580669167));
    }

    private static string FormatInline(string formatName, string data)
    {
        return string.Format(StringDecoder2.GetString(1580216460), formatName, data);
    }

    private string WriteUnsupported(string value, string name)
    {
        sink.AddFallback(new UnsupportedValue(value, name, encoding));
        return name;
    }

    /// <summary>
    /// In deferred mode, the span from the start marker to the end marker (case-insensitive,
    /// searched from the start) is removed wherever it occurs. A missing marker throws. end moves
    /// two characters past the match so those characters go with the span.
    /// </summary>
    private string PrepareValue(string data)
    {
        if (IsDeferred(mode))
        {
            int start = data.IndexOf(StringDecoder2.GetString(1580216470), StringComparison.OrdinalIgnoreCase);
            if (start == -1)
                throw new System.ApplicationException(StringDecoder2.GetString(1580217157));
            int end = data.IndexOf(StringDecoder2.GetString(1580690398), start, StringComparison.OrdinalIgnoreCase);
            if (end == -1)
                throw new System.ApplicationException(StringDecoder2.GetString(1580217098));
            end += 2;
            string marker = data.Substring(start, end - start);
            data = data.Replace(marker, string.Empty);
            data = data.Replace(StringDecoder2.GetString(1580217289), StringDecoder2.GetString(1580217308));
        }
        pendingValues.Enqueue(data);
        return data;
    }

    /// <summary>
    /// A null name becomes empty before the character check.
    /// </summary>
    protected static void ValidateName(ref string name)
    {
        if (name == null)
            name = string.Empty;
        if (name.IndexOfAny(invalidNameChars) > -1)
            throw new System.ApplicationException(StringDecoder2.GetString(1580217223));
    }

    internal void ClearCache(int count)
    {
        cache.Clear();
    }

    /// <summary>
    /// Deferred mode clears the header prefix and returns null. Otherwise it sets the prefix and
    /// places the formatted row and column reference into the template.
    /// </summary>
    internal string FormatIndexed(int row, int column)
    {
        if (IsDeferred(mode))
        {
            header.SetPrefix(null);
            return null;
        }
        header.SetPrefix(StringDecoder2.GetString(1580722265));
        string template = GetTemplate(false);
        string reference = string.Format(StringDecoder2.GetString(1580216862), row, column);
        string value = string.Format(template, reference);
        return value;
    }

    /// <summary>
    /// Mirrors FormatIndexed, but returns the template filled with an empty string.
    /// </summary>
    internal string TakeResult()
    {
        if (IsDeferred(mode))
        {
            header.SetPrefix(null);
            return null;
        }
        header.SetPrefix(StringDecoder2.GetString(1580722265));
        return GetTemplate(true);
    }

    /// <summary>
    /// Unfilled, the template is returned raw so the caller can insert its own argument with
    /// string.Format.
    /// </summary>
    private string GetTemplate(bool filled)
    {
        string template = StringDecoder2.GetString(1580216865);
        if (filled)
            return string.Format(template, string.Empty);
        return template;
    }

    /// <summary>
    /// Only Client is inline. Client is also deferred, and WriteEntry and WriteEncodedEntry check
    /// inline first.
    /// </summary>
    private static bool IsInline(ChangeMode value)
    {
        switch (value)
        {
            case ChangeMode.Client:
                return true;
            case ChangeMode.Server:
                return false;
            case ChangeMode.Range:
                return false;
        }
        throw new System.ApplicationException(StringDecoder2.GetString(1580217036));
    }

    private static bool IsDeferred(ChangeMode value)
    {
        switch (value)
        {
            case ChangeMode.Client:
            case ChangeMode.Server:
                return true;
            case ChangeMode.Range:
                return false;
        }
        throw new System.ApplicationException(StringDecoder2.GetString(1580217036));
    }
}

internal sealed class RotateTransform2 : ColorFilterBase
{
    public RotateTransform2()
    {
    }

    private Angle2 rotation = new Angle2();

    /// <summary>
    /// Shifts the hue by the rotation's GetCosine() divided by 360 and keeps the original alpha;
    /// e.g. 0.5 adds about 0.00139.
    /// </summary>
    public override ColorValue9 Chain(ColorValue9 color)
    {
        var hsl = new HslColor2(color);
        hsl.SetHue(hsl.GetHue() + GetRotation().GetCosine() / 360.0);
        return new ColorValue9(color.GetAlpha(), hsl.ToRgb());
    }

    /// <summary>
    /// The copy holds the same Angle2 instance, since SetRotation stores the reference.
    /// </summary>
    public override IChainable2 GetTag()
    {
        var copy = new RotateTransform2();
        copy.SetRotation(GetRotation());
        return copy;
    }

    public Angle2 GetRotation()
    {
        return rotation;
    }

    public void SetRotation(Angle2 value)
    {
        rotation = value;
    }
}

internal sealed class RuleDispatcher
{
    /// <summary>
    /// Predicate and rule pairs, tried in list order.
    /// </summary>
    private readonly List<Tuple<BoolExpression<ScopeContext2>, RuleBase2>> rules;

    /// <summary>
    /// The first rule whose predicate is true wins, and null means no match. When the scope flag is
    /// set, the winner is chained into a new StatePolicy and that is returned instead.
    /// </summary>
    public RuleBase2 Dispatch(ScopeContext2 scope)
    {
        ChainedVisitor chain = null;
        if (scope.GetFlagT())
            chain = new StatePolicy();
        foreach (var item in rules)
        {
            if (item.Item1.Evaluate222(scope))
            {
                if (chain != null)
                {
                    chain.Chain(item.Item2);
                    return chain;
                }
                return item.Item2;
            }
        }
        return null;
    }
}
