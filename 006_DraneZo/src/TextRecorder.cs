/*
 * Turns text and binary content into records handed to an IEventRegistrar, or into inline strings,
 * depending on the mode field. Binary input is Base64-encoded and either formatted inline or
 * registered under a sanitized name. Text input is queued by RecordText and, in deferred mode,
 * emitted later by FlushPending after a placeholder is replaced. An alias dictionary answers
 * TryResolve, and Describe and Finish give the shared ScriptBuilder either a resource string or
 * null. IsDeferred counts Inline as deferred, so Inline mode takes the deferred branches except
 * where IsInline is checked first.
 */
using System.Collections.Generic;

using System;
using System.Collections;
using System.IO;

internal sealed class TextRecorder : ICryptoProvider
{
    /// <summary>
    /// Names already registered by RegisterText; a repeated name returns early without a second
    /// record.
    /// </summary>
    private readonly List<string> registeredNames = new List<string>();

    /// <summary>
    /// pendingTexts and pendingNames are filled in pairs by PrepareText and RecordText and drained
    /// together by FlushPending, so their order must stay matched.
    /// </summary>
    private readonly Queue<string> pendingTexts = new Queue<string>();

    private readonly Queue<string> pendingNames = new Queue<string>();

    /// <summary>
    /// Each name keeps the first value added for it; later adds for the same name are ignored.
    /// </summary>
    private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();

    private readonly IEventRegistrar registrar;

    private readonly System.Text.Encoding encoding;

    private readonly ScriptBuilder scriptBuilder;

    protected static readonly char[] invalidNameChars = new char[3]
    {
        (char)60,
        (char)62,
        (char)35
    };

    internal int[] indexes;

    internal RecordingMode mode;

    internal TextRecorder(System.Text.Encoding encoding, IEventRegistrar registrar)
    {
        this.registrar = registrar;
        this.encoding = encoding;
        ScriptBuilder builder = new ScriptBuilder(ResourceStrings.gsqx(644334353));
        // mode has not been assigned yet here, so IsDeferred sees the field's default value and
        // throws if that value matches no known case.
        builder.bblz((!IsDeferred(mode)) ? ResourceStrings.gsqx(643887814) : null);
        scriptBuilder = builder;
    }

    bool ICryptoProvider.TryResolve(string name, ref string value)
    {
        if (aliases.ContainsKey(name))
        {
            value = aliases[name];
            return true;
        }
        return false;
    }

    void ICryptoProvider.__nbae1d3bdab74ccc113f5d8ab(string name, string value)
    {
        if (!aliases.ContainsKey(name))
        {
            aliases.Add(name, value);
        }
    }

    string ICryptoProvider.ReadText(Stream stream, string name)
    {
        // The whole stream, as returned by StreamHelper.gkab, is Base64-encoded before
        // registration.
        string data = System.Convert.ToBase64String(StreamHelper.gkab(stream));
        return RegisterText(data, name);
    }

    string ICryptoProvider.__na27dcedb02fc3423de76f4ec(byte[] bytes, EncodingKind kind, string name)
    {
        string data = System.Convert.ToBase64String(bytes);
        // Plain keeps the returned name as sanitized; Decrypt below differs only by passing
        // Normalized, which applies NormalizeName to the returned name.
        return RegisterEncoded(data, kind, name, EncryptionMode.Plain);
    }

    string ICryptoProvider.Decrypt(byte[] bytes, EncodingKind kind, string name)
    {
        string data = System.Convert.ToBase64String(bytes);
        return RegisterEncoded(data, kind, name, EncryptionMode.Normalized);
    }

    ScriptBuilder ICryptoProvider.GenerateKey()
    {
        return (ScriptBuilder)scriptBuilder.Clone();
    }

    void ICryptoProvider.WriteText(Stream stream, string name)
    {
        FlushPending(StreamHelper.gkac(stream, encoding), name);
    }

    string ICryptoProvider.ComputeDigest(Stream stream, string name)
    {
        return RecordText(StreamHelper.gkac(stream, encoding), name);
    }

    string ICryptoProvider.GetIdentifier()
    {
        return Finish();
    }

    string ICryptoProvider.FormatRange(int first, int last)
    {
        return Describe(first, last);
    }

    internal string RegisterText(string data, string name)
    {
        // Inline mode skips naming and registration entirely and returns the formatted string
        // instead of a name.
        if (IsInline(mode))
        {
            return FormatInline(ResourceStrings.gsqx(644192175), data);
        }
        Sanitize(ref name);
        if (registeredNames.Contains(name))
        {
            return name;
        }
        registeredNames.Add(name);
        string text = name;
        // The suffix is added only to the record's name; the caller gets the name without it, and
        // registeredNames also stores it without it.
        if (text.EndsWith(ResourceStrings.gsqx(643863141)))
        {
            text += ResourceStrings.gsqx(644334396);
        }
        ScriptRecord record = new ScriptRecord(data, text, encoding);
        registrar.Subscribe(record);
        return name;
    }

    internal string RegisterEncoded(string data, EncodingKind kind, string name, EncryptionMode encryption)
    {
        string text = GetEncodingName(kind);
        if (IsInline(mode))
        {
            return FormatInline(text, data);
        }
        Sanitize(ref name);
        // Unlike RegisterText, there is no duplicate check, so each call subscribes a new record
        // even for a repeated name.
        EncodedRecord record = new EncodedRecord(data, name, text, encoding);
        registrar.Subscribe(record);
        // Normalizing changes only the returned name. The record above has already
        // been subscribed.
        if (encryption == EncryptionMode.Normalized)
        {
            name = NormalizeName(name);
        }
        return name;
    }

    internal void FlushPending(string content, string name)
    {
        // In deferred mode the name argument is unused: the content replaces the placeholder in
        // every queued text, each text is emitted under its own queued name, and no FileRecord is
        // made.
        if (IsDeferred(mode))
        {
            while (pendingTexts.Count > 0)
            {
                string text = pendingTexts.Dequeue().Replace(ResourceStrings.gsqx(644334386), content);
                EmitText(text, pendingNames.Dequeue());
            }
            return;
        }
        FileRecord record = new FileRecord(content, name, encoding);
        registrar.Subscribe(record);
    }

    internal string RecordText(string content, string name)
    {
        // PrepareText queues the text and the next line queues the name in every mode; only
        // deferred mode leaves them for FlushPending.
        string text = PrepareText(content);
        pendingNames.Enqueue(name);
        if (!IsDeferred(mode))
        {
            return EmitText(text, name);
        }
        return name;
    }

    private static string GetEncodingName(EncodingKind kind)
    {
        switch (kind)
        {
            default:
                throw new System.ApplicationException(ResourceStrings.gsqx(644334453));
            case EncodingKind.Png:
                return ResourceStrings.gsqx(643888574);
            case EncodingKind.Jpeg:
                return ResourceStrings.gsqx(643888526);
            case EncodingKind.Gif:
                return ResourceStrings.gsqx(643888607);
            case EncodingKind.Bmp:
                return ResourceStrings.gsqx(643888559);
            case EncodingKind.Tiff:
                return ResourceStrings.gsqx(643888591);
            case EncodingKind.Svg:
                return ResourceStrings.gsqx(644334420);
            case EncodingKind.TrueType:
                return ResourceStrings.gsqx(644334404);
            case EncodingKind.Woff:
                return ResourceStrings.gsqx(644044585);
        }
    }

    private static string NormalizeName(string name)
    {
        // The name is returned untouched when the first marker is absent or the replacement is
        // already present; otherwise every occurrence of the marker is replaced.
        if (!name.Contains(ResourceStrings.gsqx(643872645)))
        {
            return name;
        }
        if (name.Contains(ResourceStrings.gsqx(643826464)))
        {
            return name;
        }
        return name.Replace(ResourceStrings.gsqx(643872645), ResourceStrings.gsqx(643826464));
    }

    private static string FormatInline(string prefix, string data)
    {
        string text = ResourceStrings.gsqx(644334483);
        // The resource string is a format template, with prefix as argument 0 and data as argument
        // 1.
        return System.String.Format(text, prefix, data);
    }

    private string EmitText(string content, string name)
    {
        EmitRecord record = new EmitRecord(content, name, encoding);
        registrar.Subscribe(record);
        return name;
    }

    private string PrepareText(string content)
    {
        bool deferred = IsDeferred(mode);
        if (deferred)
        {
            // Both searches ignore case; the end marker is searched only from start onward, and a
            // missing marker of either kind throws.
            int start = content.IndexOf(ResourceStrings.gsqx(644334517), System.StringComparison.OrdinalIgnoreCase);
            if (start == -1)
            {
                throw new System.ApplicationException(ResourceStrings.gsqx(644334538));
            }
            int end = content.IndexOf(ResourceStrings.gsqx(643856288), start, System.StringComparison.OrdinalIgnoreCase);
            if (end == -1)
            {
                throw new System.ApplicationException(ResourceStrings.gsqx(644333577));
            }
            // end moves two characters past the found index, so with start 10 and end found at 30,
            // the removed slice covers indexes 10 through 31, 22 characters.
            end += 2;
            string value = content.Substring(start, end - start);
            // Replace removes every copy of that slice in the content, not only the first.
            content = content.Replace(value, System.String.Empty);
            content = content.Replace(ResourceStrings.gsqx(644333646), ResourceStrings.gsqx(644333635));
        }
        pendingTexts.Enqueue(content);
        return content;
    }

    protected static void Sanitize(ref string name)
    {
        if (name == null)
        {
            name = System.String.Empty;
        }
        if (name.IndexOfAny(invalidNameChars) > -1)
        {
            throw new System.ApplicationException(ResourceStrings.gsqx(644333700));
        }
    }

    internal void Reset(int value)
    {
        // The argument is ignored; only the alias dictionary is cleared, and the queues and
        // registered names are kept.
        aliases.Clear();
    }

    internal string Describe(int first, int last)
    {
        // Deferred and inline modes give null to the builder and return null without formatting a
        // range.
        if (IsDeferred(mode))
        {
            scriptBuilder.bblz(null);
            return null;
        }
        scriptBuilder.bblz(ResourceStrings.gsqx(643887814));
        string template = GetTemplate(false);
        // The range text is formatted from first and last and then substituted into the
        // uncompleted template, which still holds its placeholder from GetTemplate(false).
        string range = System.String.Format(ResourceStrings.gsqx(644333885), (object)first, (object)last);
        string result = System.String.Format(template, range);
        return result;
    }

    internal string Finish()
    {
        if (IsDeferred(mode))
        {
            scriptBuilder.bblz((string)null);
            return null;
        }
        scriptBuilder.bblz(ResourceStrings.gsqx(643887814));
        return GetTemplate(true);
    }

    private string GetTemplate(bool complete)
    {
        string text = ResourceStrings.gsqx(644333862);
        if (complete)
        {
            return System.String.Format(text, System.String.Empty);
        }
        return text;
    }

    private static bool IsInline(RecordingMode value)
    {
        switch (value)
        {
            default:
                throw new System.ApplicationException(ResourceStrings.gsqx(644333907));
            case RecordingMode.Immediate:
            case RecordingMode.Deferred:
                return false;
            case RecordingMode.Inline:
                return true;
        }
    }

    private static bool IsDeferred(RecordingMode value)
    {
        switch (value)
        {
            default:
                throw new System.ApplicationException(ResourceStrings.gsqx(644333907));
            case RecordingMode.Immediate:
                return false;
            case RecordingMode.Deferred:
            case RecordingMode.Inline:
                return true;
        }
    }
}
