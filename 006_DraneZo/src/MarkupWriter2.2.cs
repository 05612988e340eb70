/// <summary>
/// Renderer that writes markup in two parts while rendering: element markup goes into
/// ContentBuilder, and class style entries go into StyleSection under sequential keys. WriteFooter
/// then copies the styles and then the content into OutputBuilder, between fixed fragments.
/// Initialize creates ContentBuilder, StyleSection and the counter, so it must run before any write
/// method and before WriteFooter. Colour, change and begin-object events have empty bodies.
/// GetField answers property lookups by precomputed hash.
/// </summary>
internal sealed class MarkupWriter2 : TextRenderer
{
    public MarkupWriter2(TextBuilderWrapper output) : base(default(BaseArgs))
    {
        InitializeBase(this, output);
    }

    /// <summary>
    /// Connects the writer to the given output through TextRenderer.AttachOutput; the constructor
    /// calls this after the base is built with default arguments.
    /// </summary>
    protected static void InitializeBase(MarkupWriter2 writer, TextBuilderWrapper output)
    {
        TextRenderer.AttachOutput(writer, output);
    }

    /// <summary>
    /// A null band gives an empty header. Each true predicate appends its own fixed fragment. The
    /// level fragment and band.Level are always appended last, so a non-null band never gives an
    /// empty header.
    /// </summary>
    public static string FormatTagHeader(PriceBand band)
    {
        if (band == null)
            return string.Empty;

        string classes = string.Empty;
        if (band.IsTerminal())
            classes = ValueConverter2.Concat(classes, StringTable5.Lookup(-843722099));
        if (band.IsLeftmost())
            classes = ValueConverter2.Concat(classes, StringTable5.Lookup(-843722086));
        if (band.IsRightmost())
            classes = ValueConverter2.Concat(classes, StringTable5.Lookup(-843722058));
        if (band.IsNested())
            classes = ValueConverter2.Concat(classes, StringTable5.Lookup(-843721916));
        // Cuts the last character off the collected fragments, and only when at least one
        // predicate matched; with only IsTerminal true, its fragment loses its final character
        // before the level part is added.
        if (classes != string.Empty)
            classes = TextHelper.Slice(classes, 0, new Tolerance<int>(classes.Length - 1, true));

        classes = ValueConverter2.Concat(classes, ValueConverter2.Concat(StringTable5.Lookup(-843721889), ValueConverter2.Stringify(band.Level)));
        return classes;
    }

    public override void ApplyColor(ColorSpec color)
    {
    }

    /// <summary>
    /// Resets all per-render state, so a second render does not carry over content, styles or the
    /// style counter; the cache argument is not used.
    /// </summary>
    public override void Initialize(PageCache cache)
    {
        ContentBuilder = new TextBuilderWrapper();
        StyleCounter = 0;
        StyleSection = new TextSection();
    }

    /// <summary>
    /// The style section is written before the content, each wrapped by its own fixed fragments.
    /// </summary>
    public override void WriteFooter(PageCache cache)
    {
        OutputBuilder.Builder.Append(StringTable5.Lookup(-843721760));
        string styles = StyleSection.ToText();
        OutputBuilder.Builder.Append(ObjectFormatter.Format(styles));
        OutputBuilder.Builder.Append(StringTable5.Lookup(-843721822));
        OutputBuilder.Builder.Append(ObjectFormatter.Format(ContentBuilder));
        OutputBuilder.Builder.Append(StringTable5.Lookup(-843721799));
    }

    public override void OnChange(ChangeEvent change)
    {
    }

    public override void BeginObject(object item)
    {
    }

    /// <summary>
    /// The key is a fixed prefix plus the current counter, so after Initialize the entries are
    /// numbered 0, 1, 2 and so on; the items argument is not used.
    /// </summary>
    public override void WriteClassEntry(object item, ElementList3<object> items)
    {
        StyleSection.WriteEntry(ValueConverter2.Concat(StringTable5.Lookup(-843719550), ValueConverter2.Stringify(StyleCounter)), CollectClasses(item));
        StyleCounter++;
    }

    /// <summary>
    /// Items are formatted in one call and wrapped between two fixed fragments before being added
    /// to the content.
    /// </summary>
    public override void WriteItems(ElementList3<object> items)
    {
        string text = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-844177487), Formatter2.FormatItems(items, true, false, false, CompareOptions2.Default)), StringTable5.Lookup(-843719008));
        ContentBuilder.Builder.Append(ObjectFormatter.Format(text));
    }

    /// <summary>
    /// The raw text is placed between two fixed fragments; the context argument is not used.
    /// </summary>
    public override void WriteRaw(string text, object context)
    {
        ContentBuilder.Builder.Append(StringTable5.Lookup(-843719417));
        ContentBuilder.Builder.Append(ObjectFormatter.Format(text));
        ContentBuilder.Builder.Append(StringTable5.Lookup(-844177722));
    }

    /// <summary>
    /// When the header is empty the tag is closed with a bare '&gt;'; otherwise the header sits
    /// between two fixed fragments.
    /// </summary>
    public override void WriteTagStart(PriceBand band, object context)
    {
        string header = FormatTagHeader(band);
        string weight = string.Empty;
        if (band != null)
            band.GetWeight();
        ContentBuilder.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(StringTable5.Lookup(-843719414), weight)));
        if (header != string.Empty)
            ContentBuilder.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843719394), header), StringTable5.Lookup(-844754352))));
        else
            ContentBuilder.Builder.Append('>');

        // Inner content is written only for a non-null band that is not flat and does not consist
        // of a single flagged entry, and it is wrapped in its own fixed fragments.
        if (band != null && !band.IsFlat && !band.HasSingleFlaggedEntry())
        {
            ContentBuilder.Builder.Append(StringTable5.Lookup(-843719377));
            WriteTagContent(band, context, false);
            ContentBuilder.Builder.Append(StringTable5.Lookup(-843719372));
        }
    }

    public override void WriteLineBreak()
    {
        ContentBuilder.Builder.Append(StringTable5.Lookup(-843719365));
    }

    /// <summary>
    /// The emphasis and marker writers emit fixed fragments and ignore their staff or binding
    /// arguments.
    /// </summary>
    public override void WriteEmphasisStart(Staff staff)
    {
        ContentBuilder.Builder.Append(StringTable5.Lookup(-843719221));
    }

    public override void WriteEmphasisEnd(Staff staff)
    {
        ContentBuilder.Builder.Append(StringTable5.Lookup(-843719182));
    }

    public override void WriteMarkerStart(BindingInfo binding)
    {
        ContentBuilder.Builder.Append(StringTable5.Lookup(-843719295));
    }

    public override void WriteMarkerEnd(BindingInfo binding)
    {
        ContentBuilder.Builder.Append(StringTable5.Lookup(-843719277));
    }

    /// <summary>
    /// The switch matches only on the hash; name is not compared here. Each known hash returns an
    /// accessor bound to this writer with a looked-up name and the same hash, and unknown hashes go
    /// to the base lookup.
    /// </summary>
    public override object GetField(string name, int hash, bool declaredOnly, bool ignoreCase, bool throwOnError)
    {
        switch (hash)
        {
            case 275176815:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722324), 275176815);
            case 424326544:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722368), 424326544);
            case 443999276:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722577), 443999276);
            case 494762328:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722690), 494762328);
            case 533615005:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722139), 533615005);
            case 643957535:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722550), 643957535);
            case 793602689:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722253), 793602689);
            case 864405661:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722500), 864405661);
            case 913112196:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722738), 913112196);
            case 1037845334:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722524), 1037845334);
            case 1389462038:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722153), 1389462038);
            case 1726056979:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722606), 1726056979);
            case 1954212302:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722266), 1954212302);
            case 2090445131:
                return new PropertyAccessor(this, StringTable5.Lookup(-843722713), 2090445131);
            default:
                return base.GetField(name, hash, declaredOnly, ignoreCase, throwOnError);
        }
    }
}
