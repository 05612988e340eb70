/*
 * Turns name/value pairs into an application/x-www-form-urlencoded string, and loads Markdown
 * streams into a DraneZo document. Each form encoder overload turns names and values into bytes
 * with the chosen encoding, escapes them byte by byte with the shared byte-level Encode, and joins
 * the pairs as name=value separated by '&'. The loader builds page settings from Markdown load
 * options, attaches a new renderer to the target document, and renders the parsed source into it
 * through a wrapper.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class FormUrlEncoder : ITextEncoder
{
    public string Encode(List<System.Tuple<string, EntryValue2, string>> fields)
    {
        return Encode(fields, null);
    }

    public string Encode(List<System.Tuple<string, EntryValue2, string>> fields, Encoding encoding)
    {
        // A null encoding falls back to UTF-8 without a byte-order mark, and any other encoding
        // goes through EncodingLookup.NormalizeEncoding first.
        Encoding actualEncoding = encoding != null ? EncodingLookup.NormalizeEncoding(encoding) : EncodingLookup.Utf8NoBomEncoding();
        StringBuilder builder = StringBuilderPool.Rent();
        bool isFirst = true;
        foreach (System.Tuple<string, EntryValue2, string> field in fields)
        {
            string name = Encode(new List<byte>(actualEncoding.GetBytes(field.Item1)));
            string value = field.Item2.GetValue();

            // When the third item and the escaped name both match decoded constants, the value
            // becomes the encoding's WebName. Otherwise, when the third item matches a different
            // constant, the value is the entry's file name.
            if (StringDecoder2.GetString(1580664456).Equals(field.Item3) && StringDecoder2.GetString(1580367300).Equals(name))
            {
                value = actualEncoding.WebName;
            }
            else if (StringDecoder2.GetString(1580696739).Equals(field.Item3))
            {
                value = field.Item2.GetFileName();
            }

            value = Encode(new List<byte>(actualEncoding.GetBytes(value)));
            // The '&' goes before every pair except the first, so no separator leads or trails.
            if (isFirst)
            {
                isFirst = false;
            }
            else
            {
                builder.Append('&');
            }

            builder.Append(name);
            builder.Append('=');
            builder.Append(value);
        }

        // The result is copied out before the builder goes back to the pool.
        string result = builder.ToString();
        StringBuilderPool.Return(builder);
        return result;
    }

    public string Encode(List<System.Tuple<string, string>> fields)
    {
        return Encode(fields, null);
    }

    public string Encode(List<System.Tuple<string, string>> fields, Encoding encoding)
    {
        // The encoding is chosen the same way as in the tuple-entry overload. Values are taken as
        // given, with no special cases.
        Encoding actualEncoding = encoding != null ? EncodingLookup.NormalizeEncoding(encoding) : EncodingLookup.Utf8NoBomEncoding();
        StringBuilder builder = StringBuilderPool.Rent();
        bool isFirst = true;
        foreach (System.Tuple<string, string> field in fields)
        {
            string name = Encode(new List<byte>(actualEncoding.GetBytes(field.Item1)));
            string value = field.Item2;
            value = Encode(new List<byte>(actualEncoding.GetBytes(value)));
            if (isFirst)
            {
                isFirst = false;
            }
            else
            {
                builder.Append('&');
            }

            builder.Append(name);
            builder.Append('=');
            builder.Append(value);
        }

        string result = builder.ToString();
        StringBuilderPool.Return(builder);
        return result;
    }

    /// <summary>
    /// A space becomes '+'. Bytes that CharClass counts as alphanumeric, and '-', '.' and '_', pass
    /// through as characters. Every other byte is escaped by UriEscaper.PercentEncodeByte, so "a b"
    /// becomes "a+b".
    /// </summary>
    internal string Encode(List<byte> bytes)
    {
        byte current = default;

        StringBuilder builder = StringBuilderPool.Rent();
        foreach (byte item in bytes)
        {
            current = item;
            if (current == (byte)' ')
            {
                builder.Append('+');
                continue;
            }

            if (CharClass.IsAlphanumeric(current) || CharClass.IsOneOf(item, (int)(byte)'-', (int)(byte)'.', (int)(byte)'_'))
            {
                builder.Append((char)(byte)item);
            }
            else
            {
                builder.Append(UriEscaper.PercentEncodeByte(item));
            }
        }

        string result = builder.ToString();
        StringBuilderPool.Return(builder);
        return result;
    }
}

internal sealed class MarkdownRenderSettings : LayoutAdapter, IRenderable6, IDocumentTree2, IContentWriter, IPropertySet, System.IDisposable
{
    /// <summary>
    /// Reports the Markdown node kind.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName] public override NodeKind8 Font()
    {
        return NodeKind8.Markdown;
    }

    [System.Runtime.CompilerServices.SpecialName] public override bool IsReversed()
    {
        return true;
    }
}

internal sealed class MarkdownLoader
{
    /// <summary>
    /// Page size is set only when width or height is given. Both values are then passed to
    /// Measurement.CreateHzmSixth, even if only one was set.
    /// </summary>
    private static EnabledFlag CreateSettings(DraneZo.MdLoadOptions options)
    {
        EnabledFlag result = new EnabledFlag();
        if (options.PageInfo.IsWidthSet() || options.PageInfo.IsHeightSet())
        {
            result.GetFooter().GetPageSetup().SetSize(new LineSegment2(Measurement.CreateHzmSixth(options.PageInfo.Width), Measurement.CreateHzmSixth(options.PageInfo.Height)));
        }

        if (options.PageInfo.IsMarginSet)
        {
            ApplyMargins(options.PageInfo.Margin, result.GetFooter().GetPageSetup().GetMargins());
        }

        if (options.IsPriorityCssPageRule)
        {
            result.GetFooter().SetCssRuleMode(CssRuleMode.css_priority);
        }

        return result;
    }

    /// <summary>
    /// Top goes to the primary slot, Left to the quaternary, Right to the secondary and Bottom to
    /// the tertiary.
    /// </summary>
    private static void ApplyMargins(DraneZo.MarginInfo margin, ProfileSet margins)
    {
        margins.GetPrimary().Initialize(Measurement.CreateHzmSixth(margin.Top));
        margins.GetQuaternary().Initialize(Measurement.CreateHzmSixth(margin.Left));
        margins.GetSecondary().Initialize(Measurement.CreateHzmSixth(margin.Right));
        margins.GetTertiary().Initialize(Measurement.CreateHzmSixth(margin.Bottom));
    }

    public static void LoadInto(System.IO.Stream memoryStream, DraneZo.Document document, DraneZo.LoadOptions options)
    {
        Document8 sourceDocument = ReportFacade.Load(memoryStream, string.Empty);
        // Options that are not MdLoadOptions get default settings.
        EnabledFlag settings = options is DraneZo.MdLoadOptions mdOptions ? CreateSettings(mdOptions) : new EnabledFlag();
        // The page size is automatic only while the target document's width is unset.
        settings.GetFooter().SetAutoPageSize(!document.PageInfo.IsWidthSet());
        CancellableRenderer renderer = new CancellableRenderer();
        // The renderer is attached to the document before rendering. The wrapper is disposed once
        // Render returns.
        document.SetRenderer(renderer);
        using (PdfElementWrapper wrapper = new PdfElementWrapper(document, settings, true))
        {
            renderer.Render(wrapper, sourceDocument);
        }
    }
}
