/// <summary>
/// Indexes font-face style rules by family name, ignoring case, and merges rules with the same
/// style, weight and stretch into one ResolutionCache. IndexRules clears the index and skips any
/// rule whose font-family is not a single value or that has no src. A missing style or stretch, and
/// some weight values, are normalized before matching. Each src item adds a source: a function
/// gives a NamedFieldHandler from its first argument, and a list gives a URL resolved against the
/// rule's base URI or the document's, plus formats when it has two parts. URL errors with one
/// particular detail skip that item, and FindRules returns null for an unknown family.
/// </summary>
internal sealed class StyleRuleIndex
{
    private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ResolutionCache>> rulesByFamily;

    internal StyleRuleIndex()
    {
        rulesByFamily = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ResolutionCache>>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);
    }

    internal System.Collections.Generic.IEnumerable<IDocumentProcessor> FindRules(string family)
    {
        if (!rulesByFamily.TryGetValue(family, out var value))
        {
            return null;
        }
        return value.ConvertAll((System.Converter<ResolutionCache, IDocumentProcessor>)((ResolutionCache entry) => entry));
    }

    internal void IndexRules(IStyleSheetHost host, DocumentSession2 session)
    {
        rulesByFamily.Clear();

        foreach (ItemRecord rule in ((IFontCatalog2)(object)session.GetRenderState()).GetGlyphList(host))
        {
            CssStyleDeclaration style = (CssStyleDeclaration)(object)rule.Style;

            CssValue3 value = GetSingleValue(style.GetValueByKey(ValueKind2.FontFamily));

            if (value == null)
            {
                continue;
            }

            string family = ((CssPrimitiveValue)(object)value).GetStringValue();

            CssValue3 sources = style.GetValueByKey(ValueKind2.Src);

            if (sources == null)
            {
                continue;
            }

            value = NormalizeWeight(style.GetValueByKey(ValueKind2.FontWeight));
            FontWeight2 weight = ValueConverter.Convert(value);

            value = NormalizeStyle(style.GetValueByKey(ValueKind2.FontStyle));
            ColorValue2 fontStyle = FormatMapper.MapFormat(value);

            value = NormalizeStretch(style.GetValueByKey(ValueKind2.FontStretch));
            Binding stretch = StatusMapper.MapStatus(value);

            ResolutionCache entry = null;

            if (!rulesByFamily.TryGetValue(family, out var entries))
            {
                entries = new System.Collections.Generic.List<ResolutionCache>();
                rulesByFamily.Add(family, entries);
            }
            else
            {
                foreach (ResolutionCache candidate in entries)
                {
                    if (candidate.GetResult() == fontStyle && candidate.GetOptions() == weight && candidate.GetContext() == stretch)
                    {
                        entry = candidate;
                        break;
                    }
                }
            }

            if (entry == null)
            {
                entry = new ResolutionCache(stretch, fontStyle, weight, session);
                entries.Add(entry);
            }

            entry.AddEntry(BuildSources((CssValueList)(object)sources, rule), null);
        }
    }

    private System.Collections.Generic.List<EntryFactory> BuildSources(CssValueList sources, ItemRecord rule)
    {
        var result = new System.Collections.Generic.List<EntryFactory>();

        foreach (CssValue3 source in sources)
        {
            switch (source.CSSValueType)
            {
                case 1:
                    result.Add(new NamedFieldHandler(((FunctionValue)(object)source).GetArguments()[0].CSSText));
                    continue;
                case 2:
                    break;
                default:
                    continue;
            }

            CssValueList parts = (CssValueList)(object)source;

            Url url;

            try
            {
                url = new Url(((RawCssValue)(object)parts[0]).GetStringValue(), rule.hqzw.__ne2b69954721615d70ea5ddd4() ?? rule.hqzw.OwnerNode.OwnerDocument.BaseURI);
            }
            catch (MessageCarryingException ex)
            {
                if (ex.GetDetail() != StringDecoder2.GetString(1580423871))
                {
                    throw;
                }
                continue;
            }
            catch (DomException ex)
            {
                if (ex.Name != StringDecoder2.GetString(1580423871))
                {
                    throw;
                }
                continue;
            }

            CssValue3[] formats = null;

            if (parts.Length == 2)
            {
                formats = ((FunctionValue)(object)parts[1]).GetArguments();
            }

            result.Add(new ResolvingNode(url, formats));
        }

        return result;
    }

    private CssValue3 GetSingleValue(CssValue3 value)
    {
        if (!(value is CssValueList valueList))
        {
            return null;
        }

        if (valueList.Length != 1)
        {
            return null;
        }

        return valueList[0];
    }

    private CssValue3 NormalizeStretch(CssValue3 value)
    {
        if (value == null)
        {
            return ValueCatalog.Palette.afnj;
        }

        return value;
    }

    private CssValue3 NormalizeStyle(CssValue3 value)
    {
        if (value == null)
        {
            return ValueCatalog.Palette.afnj;
        }

        return value;
    }

    private CssValue3 NormalizeWeight(CssValue3 value)
    {
        if (value == null || value == ValueCatalog.Palette.afnj || value == ValueCatalog.Palette.afux || value == ValueCatalog.Palette.afuy)
        {
            return ValueCatalog.Palette.afmq;
        }

        if (!(value == ValueCatalog.Palette.afqk))
        {
            return value;
        }

        return ValueCatalog.Palette.afmt;
    }
}
