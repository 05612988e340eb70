/// <summary>
/// Resolver that splits one input value into seven token lists, one for each key in
/// GetDependencyKeys. Bare identifiers are sorted using the keyword registries of related
/// properties fetched from the engine. BuildParameterMap makes one pass over the tokens and
/// classifies each by its Int16 kind and, for identifiers, by registry lookups. A kind-4 token
/// takes the next token as a line-height value. ResolveCore then reshapes the base result when a
/// line-height entry is pending.
/// </summary>
internal sealed class KeywordGroupCollector : DependencyResolver {
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580697201);
    }
    public override ValueKind2 GetValueType() {
        return (ValueKind2)116;
    }
    public override bool __n9d64a99af659c8417d6daca9() {
        return true;
    }
    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement input) {
        IMeasurement token;
        string name;
        System.Collections.Generic.List<IMeasurement> families, weights, sizes;
        short kind;
        System.Collections.Generic.List<IMeasurement> lineHeights, styles, variants;
        System.Collections.Generic.IEnumerator<IMeasurement> tokens;
        System.Collections.Generic.List<IMeasurement> stretches;
        FontDescriptor5 systemFont;
        short nextKind;
        // Eleven registries are fetched by value kind, and each one is used only for fauk lookups,
        // where a non-null result counts as a match; ColorKeywordSet reports value type 123.
        Registry2<CssValue3> styleKeywords = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)123)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> variantKeywords1 = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)131)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> variantKeywords2 = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)126)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> variantKeywords3 = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)127)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> variantKeywords4 = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)128)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> variantKeywords5 = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)129)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> variantKeywords6 = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)130)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> weightKeywords = ((ResolverBase4)(object)engine.GetProperty((ValueKind2)132)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> stretchKeywords = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)122)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> sizeKeywords = ((ResolverBase4)(object)engine.GetProperty((ValueKind2)120)).__nfadff5bf2873f82e5cdd3424();
        Registry2<CssValue3> lineHeightKeywords = ((ResolverBase4)(object)engine.GetProperty((ValueKind2)175)).__nfadff5bf2873f82e5cdd3424();
        // One list per key of the returned map; a token can be added to more than one list.
        styles = new System.Collections.Generic.List<IMeasurement>();
        variants = new System.Collections.Generic.List<IMeasurement>();
        weights = new System.Collections.Generic.List<IMeasurement>();
        stretches = new System.Collections.Generic.List<IMeasurement>();
        sizes = new System.Collections.Generic.List<IMeasurement>();
        families = new System.Collections.Generic.List<IMeasurement>();
        lineHeights = new System.Collections.Generic.List<IMeasurement>();
        tokens = TokenSplitter.dlsn(input).GetEnumerator();
        while (tokens.MoveNext()) {
            token = tokens.Current;
            kind = token.GetInt16();
            switch (kind) {
            // Kinds 12 and 51 are copied into all seven lists.
            case 12:
            case 51:
                styles.Add(token);
                variants.Add(token);
                weights.Add(token);
                stretches.Add(token);
                sizes.Add(token);
                families.Add(token);
                lineHeights.Add(token);
                break;
            case 35:
                name = token.GetLabel().ToLowerInvariant();
                // Once families holds any token, every later identifier goes there too, so
                // identifiers that come after the first family token stay together.
                if (families.Count != 0) {
                    families.Add(token);
                } else if (styles.Count == 0 && styleKeywords.fauk(name) != (CssValue3)null) {
                    styles.Add(token);
                } else {
                    // A variant is also taken only once, and the break leaves the switch at once,
                    // so the weight, stretch, size and family checks are skipped for that token.
                    if (variants.Count == 0) {
                        if (variantKeywords1.fauk(name) != (CssValue3)null || variantKeywords2.fauk(name) != (CssValue3)null || variantKeywords3.fauk(name) != (CssValue3)null || variantKeywords4.fauk(name) != (CssValue3)null || variantKeywords5.fauk(name) != (CssValue3)null || variantKeywords6.fauk(name) != (CssValue3)null) {
                            variants.Add(token);
                            break;
                        }
                    }
                    if (weightKeywords.fauk(name) != (CssValue3)null) {
                        weights.Add(token);
                    } else if (stretchKeywords.fauk(name) != (CssValue3)null) {
                        stretches.Add(token);
                    } else if (sizeKeywords.fauk(name) != (CssValue3)null) {
                        sizes.Add(token);
                    } else if (name == StringDecoder2.GetString(1580446265) || name == StringDecoder2.GetString(1580411997) || name == StringDecoder2.GetString(1580411990) || name == StringDecoder2.GetString(1580412011) || name == StringDecoder2.GetString(1580412021) || name == StringDecoder2.GetString(1580411905)) {
                        systemFont = engine.GetValueConverter().__n8957435f9ada9c8111afa5ac(name);
                        families.Add(TokenSplitter.dlrz(null, systemFont.exwt));
                        sizes.Add(TokenSplitter.dlsd(null, 21, systemFont.exwu));
                    } else {
                        // An identifier that matches none of the lookups becomes a family token,
                        // and because of the check above it also sends every later identifier to
                        // families.
                        families.Add(token);
                    }
                }
                break;
            // Kinds 0 and 36 go straight to families.
            case 0:
            case 36:
                families.Add(token);
                break;
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            // Eleven kinds (14 to 23, and 66) go to sizes.
            case 66:
                sizes.Add(token);
                break;
            case 13:
                // A kind-13 token counts as a weight only when its Int32 value is one of the nine
                // hundreds from 100 to 900; any other value, such as 450, is dropped without an
                // error.
                switch (token.GetInt32()) {
                case 100:
                case 200:
                case 300:
                case 400:
                case 500:
                case 600:
                case 700:
                case 800:
                case 900:
                    weights.Add(token);
                    break;
                }
                break;
            case 4:
                // Kind 4 needs a following token, and a trailing kind-4 token throws; the token
                // read here is used up and never reaches the outer switch.
                if (!tokens.MoveNext()) {
                    throw PropertyHandlerBase.CreateShort(token.GetInt16());
                }
                token = tokens.Current;
                nextKind = token.GetInt16();
                switch (nextKind) {
                // Kinds 24 to 34 after kind 4 are skipped: continue goes on to the next outer
                // token and records nothing.
                case 24:
                    continue;
                case 25:
                    continue;
                case 26:
                    continue;
                case 27:
                    continue;
                case 28:
                    continue;
                case 29:
                    continue;
                case 30:
                    continue;
                case 31:
                    continue;
                case 32:
                    continue;
                case 33:
                    continue;
                case 34:
                    continue;
                // Kind 12, like kind 51 in the default branch, breaks out of the inner switch and
                // reaches the lineHeights.Add after it.
                case 12:
                    break;
                case 35:
                    // An identifier after kind 4 must be a line-height keyword; any other
                    // identifier throws.
                    string lineHeightName = token.GetLabel().ToLowerInvariant();
                    if (lineHeightKeywords.fauk(lineHeightName) != (CssValue3)null) {
                        lineHeights.Add(token);
                        continue;
                    }
                    throw PropertyHandlerBase.CreateShort(token.GetInt16());
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                    lineHeights.Add(token);
                    continue;
                default:
                    // Any kind other than 51 not listed above is skipped without an error.
                    if (nextKind != 51) {
                        continue;
                    }
                    break;
                }
                lineHeights.Add(token);
                break;
            default:
                // Any outer token kind not handled above stops the whole parse with an exception
                // built from that kind.
                throw PropertyHandlerBase.CreateShort(token.GetInt16());
            }
        }
        // When a size and a family were found but no weight, a weight token is made from the same
        // fixed string that ColorKeywordSet registers first, so the weight list is not left empty.
        if (sizes.Count != 0 && families.Count != 0 && weights.Count == 0) {
            weights.Add(TokenSplitter.dlsa(null, StringDecoder2.GetString(1580671978)));
        }
        // The keys are the same strings GetDependencyKeys returns, in a different order; the first
        // one equals ColorKeywordSet's key name.
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>(){{ StringDecoder2.GetString(1580726174), styles }, { StringDecoder2.GetString(1580726185), variants }, { StringDecoder2.GetString(1580726202), weights }, { StringDecoder2.GetString(1580655372), stretches }, { StringDecoder2.GetString(1580726158), sizes }, { StringDecoder2.GetString(1580726268), families }, { StringDecoder2.GetString(1580725868), lineHeights }};
    }
    public override System.Collections.Generic.List<string> GetDependencyKeys() {
        return new System.Collections.Generic.List<string>(){StringDecoder2.GetString(1580726174), StringDecoder2.GetString(1580726185), StringDecoder2.GetString(1580726202), StringDecoder2.GetString(1580726158), StringDecoder2.GetString(1580725868), StringDecoder2.GetString(1580726268), StringDecoder2.GetString(1580655372)};
    }
    public override System.Collections.Generic.List<string> GetRootKeys() {
        // Two of the seven dependency keys, the ones used for sizes and families in the map.
        return new System.Collections.Generic.List<string>(){StringDecoder2.GetString(1580726158), StringDecoder2.GetString(1580726268)};
    }
    protected override CssValueList ResolveCore(CssStyleDeclaration declaration) {
        CssValueList resolved = base.ResolveCore(declaration);
        // Reshaping happens only when pending items exist, the base gave a non-null list and a
        // line-height entry is pending; otherwise the base result is returned as is.
        if (GetPendingItems() != null) {
            if ((CssValue3)resolved != (CssValue3)null && GetPendingItems().ContainsKey(StringDecoder2.GetString(1580725868))) {
                System.Collections.Generic.List<CssValue3> values = new System.Collections.Generic.List<CssValue3>();
                // The list is rebuilt in pending-item order, with a ColorParser.eknl value placed
                // just before the line-height value. For pending items {size, lineHeight}, the
                // result is [size, eknl value, lineHeight]. If line-height is not a primitive
                // (CSSValueType 1), or its PrimitiveType is 21 or 23, the base result is returned
                // unchanged.
                foreach (System.Collections.Generic.KeyValuePair<string, CssValue3> item in GetPendingItems()) {
                    if (item.Key == StringDecoder2.GetString(1580725868)) {
                        if (item.Value.CSSValueType != 1) {
                            return resolved;
                        }
                        CssPrimitiveValue primitive = (CssPrimitiveValue)(object)item.Value;
                        if (primitive.PrimitiveType == 23 || primitive.PrimitiveType == 21) {
                            return resolved;
                        }
                        values.Add((CssValue3)ColorParser.eknl(StringDecoder2.GetString(1580711127)));
                    }
                    values.Add(item.Value);
                }
                return new CssValueList((System.Collections.Generic.IEnumerable<CssValue3>)System.Linq.Enumerable.ToList(values));
            }
        }
        return resolved;
    }
}
