/// <summary>
/// Keyword set that maps twelve looked-up strings to Registry6.Defaults values and resolves a list
/// of them into one LengthValue3 with unit code 11. ExpandList builds the list from a chain of
/// tokens, and CreateEmptyList supplies a list holding emyz. ResolveHue scans the list: emzh marks
/// the result as modified, emzi or emzj is returned directly, and any other item of primitive type
/// 23 picks the base value. Anything else is returned as it stands.
/// </summary>
internal sealed class HueKeywordSet : sqj { 
    private static Registry2<CssValue> keywords;

    static HueKeywordSet() {
        keywords = new Registry2<CssValue>();
        keywords.guzc(StringTable5.Lookup(-844992213), Registry6.Defaults.emyu);
        keywords.guzc(StringTable5.Lookup(-844992197), Registry6.Defaults.emyv);
        keywords.guzc(StringTable5.Lookup(-844736838), Registry6.Defaults.emyw);
        keywords.guzc(StringTable5.Lookup(-844992052), Registry6.Defaults.emyy);
        keywords.guzc(StringTable5.Lookup(-844727839), Registry6.Defaults.emyz);
        keywords.guzc(StringTable5.Lookup(-844992006), Registry6.Defaults.emzc);
        keywords.guzc(StringTable5.Lookup(-844726658), Registry6.Defaults.emzd);
        keywords.guzc(StringTable5.Lookup(-844992105), Registry6.Defaults.emzf);
        keywords.guzc(StringTable5.Lookup(-844992089), Registry6.Defaults.emzg);
        keywords.guzc(StringTable5.Lookup(-844992074), Registry6.Defaults.emzh);
        keywords.guzc(StringTable5.Lookup(-844992071), Registry6.Defaults.emzi);
        keywords.guzc(StringTable5.Lookup(-844991927), Registry6.Defaults.emzj);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string KeywordText() {
        return StringTable5.Lookup(-844703407);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 ValueKind() {
        return (ValueKind3)16;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsCacheable() {
        return true;
    }

    public override CssValue CreateEmptyList() {
        ValueList list = new ValueList();
        list.hbeh(Registry6.Defaults.emyz);
        return list;
    }

    public override Registry2<CssValue> GetTable() {
        return keywords;
    }

    public override CssValue ExpandList(Token4 token, ParseContext context) {
        ValueList list = new ValueList();
        // This is a do-while, so the first token is expanded before any null check and must be
        // non-null on entry. Each further token comes from __n9974b8eb284b77717ada0960 until that
        // returns null.
        do {
            list.hbeh(base.ExpandList(token, context));
            token = token.__n9974b8eb284b77717ada0960();
        } while (token != null);
        return list;
    }

    public override CssValue ResolveHue(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration declaration, CssValue value, int index) {
        ElementRecord record = declaration.GetEntry(index);
        // When the declaration entry at index exists and its bbdg() is true, the value is returned
        // without resolving.
        if (record != null) {
            if (record.bbdg()) {
                return value;
            }
        }
        // The value must be a ValueList, and every item other than emzh must be a PrimitiveValue,
        // or the casts throw InvalidCastException.
        ValueList list = (ValueList)value;
        bool modified = false;
        CssValue keyword = null;
        CssValue current = null;
        System.Collections.Generic.IEnumerator<CssValue> enumerator = list.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                CssValue item = enumerator.Current;
                current = item;
                // emzh only sets the modified flag and is skipped, so it may come before or after
                // the keyword.
                if ((CssValue)Registry6.Defaults.emzh == current) {
                    modified = true;
                    continue;
                }
                if (((PrimitiveValue)current).PrimitiveType == 23) {
                    if ((CssValue)Registry6.Defaults.emzi == current || (CssValue)Registry6.Defaults.emzj == current) {
                        return current;
                    }
                    // A later type-23 item overwrites an earlier one, so the last keyword in the
                    // list decides the result.
                    keyword = current;
                }
                else {
                    // Any item whose primitive type is not 23 ends the scan and is itself
                    // returned.
                    return current;
                }
            }
        }
        finally {
            if (enumerator != null) {
                enumerator.Dispose();
            }
        }
        // When modified, each result is 180 minus the plain value, taken mod 360. For example,
        // emyv's 300 gives 180 − 300 = −120, which becomes 240. 270 and 90 map to themselves,
        // which is why emyu and emzg have a single result.
        if (keyword != (CssValue)null) {
            if ((CssValue)Registry6.Defaults.emyu == keyword) {
                return new LengthValue3(270f, 11);
            }
            if ((CssValue)Registry6.Defaults.emyv == keyword) {
                if (modified) {
                    return new LengthValue3(240f, 11);
                }
                return new LengthValue3(300f, 11);
            }
            if ((CssValue)Registry6.Defaults.emyw == keyword) {
                if (modified) {
                    return new LengthValue3(220f, 11);
                }
                return new LengthValue3(320f, 11);
            }
            if ((CssValue)Registry6.Defaults.emyy == keyword) {
                if (modified) {
                    return new LengthValue3(200f, 11);
                }
                return new LengthValue3(340f, 11);
            }
            if ((CssValue)Registry6.Defaults.emyz == keyword) {
                if (modified) {
                    return new LengthValue3(180f, 11);
                }
                return new LengthValue3(0f, 11);
            }
            if ((CssValue)Registry6.Defaults.emzc == keyword) {
                if (modified) {
                    return new LengthValue3(160f, 11);
                }
                return new LengthValue3(20f, 11);
            }
            if ((CssValue)Registry6.Defaults.emzd == keyword) {
                if (modified) {
                    return new LengthValue3(140f, 11);
                }
                return new LengthValue3(40f, 11);
            }
            if ((CssValue)Registry6.Defaults.emzf == keyword) {
                if (modified) {
                    return new LengthValue3(120f, 11);
                }
                return new LengthValue3(60f, 11);
            }
            if ((CssValue)Registry6.Defaults.emzg == keyword) {
                return new LengthValue3(90f, 11);
            }
        }
        // The original list is returned when there is no keyword or the keyword has no case here,
        // as with a list holding only emzh.
        return value;
    }
}
