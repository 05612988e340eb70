/// <summary>
/// Three property parsers turn lexical units into CSS values. Each exposes a key name, a value
/// kind, an initial value and a static keyword registry that its static constructor fills once.
/// ComputeValue branches on the unit's Int16 type: keyword units are looked up in the registry and
/// throw when unknown, and other types are handled per class or rejected. FontWeightParser maps
/// numeric weights to shared palette values, and its ResolveValue turns keywords into concrete
/// weights, two of them from the parent's weight. FunctionValueParser builds values for two
/// function names and defers everything else to its base class.
/// </summary>
internal sealed class ListValueParser3 : CssValueReader
{
    /// <summary>
    /// Shared by every instance; it holds the one keyword accepted for unit type 35, which is also
    /// the initial value.
    /// </summary>
    private static Registry2<CssValue3> valueMap;

    static ListValueParser3()
    {
        valueMap = new Registry2<CssValue3>();
        valueMap.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580439505);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Quotes;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afni;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return valueMap;
    }

    public override CssValue3 ComputeValue(IMeasurement lexicalUnit, StyleEngine cssParserTools)
    {
        short unitType = lexicalUnit.GetInt16();

        switch (unitType)
        {
            case 35:
                // The label is looked up exactly as given, without the lower-casing
                // FontWeightParser applies; a null result means the keyword is not registered.
                CssValue3 result = __nfadff5bf2873f82e5cdd3424().fauk(lexicalUnit.GetLabel());
                if (result == null)
                {
                    throw PropertyHandlerBase.CreateIdent(lexicalUnit.GetLabel());
                }

                return result;
            case 36:
                // Reads the chain of units linked by Floor(), starting with this one, and converts
                // each label with ColorParser.eknk. Every later unit must also be type 36, or the
                // whole value is rejected.
                CssValueList valueList = new CssValueList();
                while (lexicalUnit != null)
                {
                    valueList.AddItem(ColorParser.eknk(lexicalUnit.GetLabel()));
                    lexicalUnit = lexicalUnit.Floor();

                    if (lexicalUnit != null)
                    {
                        if (lexicalUnit.GetInt16() != 36)
                        {
                            throw PropertyHandlerBase.CreateShort(lexicalUnit.GetInt16());
                        }
                    }
                }

                // Items must come in pairs. With three labels, Length is 3, 3 % 2 is 1, and the
                // error names the third item's CSSText. The list is never empty here, because the
                // first unit is always added.
                if (valueList.Length % 2 == 1)
                {
                    throw PropertyHandlerBase.CreateFromToken(valueList[valueList.Length - 1].CSSText);
                }

                return valueList;
            // Every other unit type is rejected with its type code.
            default:
                throw PropertyHandlerBase.CreateShort(lexicalUnit.GetInt16());
        }
    }
}

internal sealed class FontWeightParser : ResolverBase4
{
    /// <summary>
    /// Four keywords; the first is the initial value, and ResolveValue replaces each of them with a
    /// concrete weight.
    /// </summary>
    private static readonly Registry2<CssValue3> keywordMap;

    static FontWeightParser()
    {
        keywordMap = new Registry2<CssValue3>();
        keywordMap.fauj(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.afnj);
        keywordMap.fauj(StringDecoder2.GetString(1580697670), ValueCatalog.Palette.afqk);
        keywordMap.fauj(StringDecoder2.GetString(1580410341), ValueCatalog.Palette.afux);
        keywordMap.fauj(StringDecoder2.GetString(1580454619), ValueCatalog.Palette.afuy);
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return keywordMap;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580726202);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.FontWeight;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afnj;
    }

    public override CssValue3 ComputeValue(IMeasurement lexicalUnit, StyleEngine cssParserTools)
    {
        short unitType = lexicalUnit.GetInt16();

        switch (unitType)
        {
            // Exact hundreds from 100 to 900 return the shared palette instances, the same ones
            // ResolveValue returns, rather than new objects.
            case 13:
                int weight = lexicalUnit.GetInt32();
                switch (weight)
                {
                    case 100:
                        return ValueCatalog.Palette.afml;
                    case 200:
                        return ValueCatalog.Palette.afmo;
                    case 300:
                        return ValueCatalog.Palette.afmp;
                    case 400:
                        return ValueCatalog.Palette.afmq;
                    case 500:
                        return ValueCatalog.Palette.afmr;
                    case 600:
                        return ValueCatalog.Palette.afms;
                    case 700:
                        return ValueCatalog.Palette.afmt;
                    case 800:
                        return ValueCatalog.Palette.afmu;
                    case 900:
                        return ValueCatalog.Palette.afmv;
                }

                // Any other weight must lie in 1..1000 inclusive. 450 becomes a new CssLength3 of
                // 450, while 0 or 1001 throws with the number as text.
                if (weight < 1 || weight > 1000)
                {
                    throw CharUtils.DuplicateName(weight.ToString());
                }

                return CssLength3.Create(lexicalUnit.GetInt32(), 1);
            case 35:
                // Keywords are lower-cased before lookup, so any letter case is accepted.
                CssValue3 result = __nfadff5bf2873f82e5cdd3424().fauk(lexicalUnit.GetLabel().ToLowerInvariant());
                if (result == null)
                {
                    throw PropertyHandlerBase.CreateIdent(lexicalUnit.GetLabel());
                }

                return result;
            case 66:
                return CssValue2.ParseValue(lexicalUnit);
            default:
                throw CharUtils.InvalidValue(lexicalUnit.GetInt16());
        }
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int inheritStep)
    {
        // The base class resolves first. A numeric result passes through the checks below
        // unchanged to the final return.
        value = base.ResolveValue(element, engine, boundary, declaration, value, inheritStep);

        // The initial keyword resolves to the same instance as numeric 400, and the second keyword
        // to that of numeric 700.
        if (value == ValueCatalog.Palette.afnj)
        {
            return ValueCatalog.Palette.afmq;
        }

        if (value == ValueCatalog.Palette.afqk)
        {
            return ValueCatalog.Palette.afmt;
        }

        if (value == ValueCatalog.Palette.afux)
        {
            // Works from the parent's weight, which defaults to 400 when there is no parent. The
            // parent's computed value is cast to CssLength3, so it must be one, and its float
            // value is truncated to an int.
            Element6 parent = element.ParentElement;
            int parentWeight = 400;

            if (parent != null)
            {
                parentWeight = (int)((CssLength3)engine.ComputeValue(parent, boundary, inheritStep)).GetFloatValue(1);
            }

            // Steps upward: below 350 gives 400, below 550 gives 700, up to 900 gives 900, and
            // above 900 keeps the parent's weight. A parent of 600 yields 900; a parent of 950
            // yields 950.
            if (parentWeight < 350)
            {
                return ValueCatalog.Palette.afmq;
            }

            if (parentWeight < 550)
            {
                return ValueCatalog.Palette.afmt;
            }

            if (parentWeight <= 900)
            {
                return ValueCatalog.Palette.afmv;
            }

            return CssLength3.Create(parentWeight, 1);
        }

        if (value == ValueCatalog.Palette.afuy)
        {
            Element6 parent = element.ParentElement;
            int parentWeight = 400;

            if (parent != null)
            {
                parentWeight = (int)((CssLength3)engine.ComputeValue(parent, boundary, inheritStep)).GetFloatValue(1);
            }

            // Steps downward: below 100 keeps the parent's weight, below 550 gives 100, below 750
            // gives 400, otherwise 700. A parent of 700 yields 400, and the default of 400 yields
            // 100.
            if (parentWeight < 100)
            {
                return CssLength3.Create(parentWeight, 1);
            }

            if (parentWeight < 550)
            {
                return ValueCatalog.Palette.afml;
            }

            if (parentWeight < 750)
            {
                return ValueCatalog.Palette.afmq;
            }

            return ValueCatalog.Palette.afmt;
        }

        // Anything other than the four keywords is returned as the base class resolved it.
        return value;
    }
}

internal sealed class FunctionValueParser : NamedValueParser
{
    /// <summary>
    /// The two literal entries let these names also parse as bare keywords; their function forms
    /// are handled in ComputeValue.
    /// </summary>
    private static Registry2<CssValue3> keywordMap;

    static FunctionValueParser()
    {
        keywordMap = new Registry2<CssValue3>();
        keywordMap.fauj(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.afnj);
        keywordMap.fauj("fit-content", ValueCatalog.Palette.afqv);
        keywordMap.fauj(StringDecoder2.GetString(1580455981), ValueCatalog.Palette.afqw);
        keywordMap.fauj("minmax", ValueCatalog.Palette.afqx);
        keywordMap.fauj(StringDecoder2.GetString(1580456139), ValueCatalog.Palette.afqy);
        keywordMap.fauj(StringDecoder2.GetString(1580456147), ValueCatalog.Palette.afqz);
        keywordMap.fauj(StringDecoder2.GetString(1580456167), ValueCatalog.Palette.afra);
        keywordMap.fauj(StringDecoder2.GetString(1580719004), ValueCatalog.Palette.afrb);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379614);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.FontVariant;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afnj;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return keywordMap;
    }

    public override CssValue3 ComputeValue(IMeasurement lexicalUnit, StyleEngine cssParserTools)
    {
        // Only type 41 units named fit-content or minmax, compared in lower case, are handled
        // here; other names and types go to the base class.
        if (lexicalUnit.GetInt16() == 41)
        {
            string cssValueName = lexicalUnit.GetTitle().ToLowerInvariant();
            if (cssValueName == "fit-content")
            {
                // Invert() yields the first argument unit; a call with no arguments throws with
                // the function name.
                IMeasurement content = lexicalUnit.Invert();
                if (content == null)
                {
                    throw PropertyHandlerBase.CreateString(cssValueName);
                }

                // Only the first argument is kept, and any later units are ignored.
                return new FunctionValue(cssValueName, new CssValue3[] { ColorParser.eknl(content.GetLabel()) });
            }

            if (cssValueName == "minmax")
            {
                IMeasurement nextArg = lexicalUnit.Invert();
                if (nextArg == null)
                {
                    throw PropertyHandlerBase.CreateString(cssValueName);
                }

                // The maximum is the last unit in the chain after the first argument, so any units
                // in between are skipped. With only one argument, maxArg is null and the call
                // throws.
                IMeasurement maxArg = nextArg.Floor();
                while (maxArg != null && maxArg.Floor() != null)
                {
                    maxArg = maxArg.Floor();
                }

                if (maxArg == null)
                {
                    throw PropertyHandlerBase.CreateString(cssValueName);
                }

                // Unlike fit-content, minmax keeps both its minimum and its maximum argument.
                return new FunctionValue(cssValueName, new CssValue3[] { ColorParser.eknl(nextArg.GetLabel()), ColorParser.eknl(maxArg.GetLabel()) });
            }
        }

        return base.ComputeValue(lexicalUnit, cssParserTools);
    }
}
