/// <summary>
/// Parses and resolves a content-style value. The value is either a lone none or normal keyword, or
/// a list of items built from tokens of types 24, 35, 36 and 41. Type-41 tokens are function calls,
/// checked against three fixed names and their argument shapes. Unknown function names go to the
/// virtual HandleUnknownDirective hook. When no entry is selected, resolving returns a fixed named
/// property of the declaration. Otherwise ExpandArguments maps none and normal by boundary and
/// replaces type-24 items with element attribute values.
/// </summary>
internal class ReferenceParser : NamedValueParser
{
    /// <summary>
    /// Filled once by the static constructor with six keywords. Lookups lower-case the token label
    /// first, so matching ignores case.
    /// </summary>
    private static readonly Registry2<CssValue3> keywords;

    static ReferenceParser()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580671978), Palette.Normal);
        keywords.Register(StringDecoder2.GetString(1580699529), Palette.None);
        keywords.Register(StringDecoder2.GetString(1580410430), Palette.OpenQuote);
        keywords.Register(StringDecoder2.GetString(1580410569), Palette.CloseQuote);
        keywords.Register(StringDecoder2.GetString(1580410587), Palette.NoOpenQuote);
        keywords.Register(StringDecoder2.GetString(1580410599), Palette.NoCloseQuote);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580725538);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Content;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return Palette.Normal;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    /// <summary>
    /// Called for a function name none of the three fixed names match. Returning true lets parsing
    /// go on with the next token. The base returns false, so ComputeValue throws.
    /// </summary>
    protected virtual bool HandleUnknownDirective(string name, CssValueList values, IMeasurement token)
    {
        return false;
    }

    /// <summary>
    /// Walks the token chain through Floor, adding one item per token. Any token type other than
    /// 24, 35, 36 or 41 ends parsing with an InvalidValue error. Example: a type-24 token followed
    /// by an open-quote keyword gives a two-item list.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        // A lone none or normal is returned as itself, not in a list, and is an error when more
        // tokens follow; other keywords fall through to list parsing.
        if (token.GetInt16() == 35)
        {
            CssValue3 keyword = GetKeywords().Find(token.GetLabel().ToLowerInvariant());
            if (keyword != null)
            {
                if (keyword == Palette.None || keyword == Palette.Normal)
                {
                    if (token.Floor() != null)
                    {
                        throw PropertyHandlerBase.CreateIdent(token.GetLabel());
                    }
                    return keyword;
                }
            }
        }

        CssValueList values = new CssValueList();
        for (; token != null; token = token.Floor())
        {
            switch (token.GetInt16())
            {
                case 24:
                {
                    // Type-24 tokens are kept as raw text.
                    values.AddItem(new RawCssValue(token.GetLabel()));

                    continue;
                }
                case 35:
                {
                    // A none or normal that is not the first token is added as an ordinary item
                    // here. Any label missing from the table throws.
                    CssValue3 keyword = GetKeywords().Find(token.GetLabel().ToLowerInvariant());
                    if (keyword == null)
                    {
                        throw PropertyHandlerBase.CreateIdent(token.GetLabel());
                    }

                    values.AddItem(keyword);

                    continue;
                }
                case 36:
                {
                    values.AddItem(new ColorParser(token.GetLabel()));

                    continue;
                }
                case 41:
                {
                    // The name is lower-cased before comparison. The first function takes exactly
                    // one argument. The second takes an identifier with an optional second
                    // identifier. The third takes an identifier, a type-36 argument and an
                    // optional identifier.
                    string functionName = token.GetTitle().ToLowerInvariant();
                    if (functionName == StringDecoder2.GetString(1580441033))
                    {
                        // The single argument's label becomes a type-24 value, which
                        // ExpandArguments later replaces with an element attribute.
                        if (token.Invert().Floor() != null)
                        {
                            throw PropertyHandlerBase.CreateString(token.GetTitle());
                        }

                        values.AddItem(new ColorParser(token.Invert().GetLabel(), (ushort)24));

                        continue;
                    }
                    else if (functionName == StringDecoder2.GetString(1580377063))
                    {
                        IMeasurement argument = token.Invert();
                        if (argument == null)
                        {
                            throw PropertyHandlerBase.CreateString(token.GetTitle());
                        }
                        // Arguments must alternate: a type-35 token, then a type-0 token before
                        // each further argument. A type-0 token with nothing after it throws.
                        if (argument.GetInt16() != 35)
                        {
                            throw PropertyHandlerBase.CreateString(token.GetTitle());
                        }
                        ColorParser name = ColorParser.Parse(argument.GetLabel());
                        argument = argument.Floor();
                        ColorParser style = null;
                        if (argument != null)
                        {
                            if (argument.GetInt16() != 0)
                            {
                                throw PropertyHandlerBase.CreateString(token.GetTitle());
                            }
                            argument = argument.Floor();
                            if (argument == null || argument.GetInt16() != 35)
                            {
                                throw PropertyHandlerBase.CreateString(token.GetTitle());
                            }
                            style = ColorParser.Parse(argument.GetLabel());
                            argument = argument.Floor();
                            if (argument != null)
                            {
                                // Anything after the optional style fails. A type-35 or type-36
                                // token is reported by its label, anything else by the function
                                // token's type.
                                if (argument.GetInt16() == 35 || argument.GetInt16() == 36)
                                {
                                    throw PropertyHandlerBase.CreateIdent(argument.GetLabel());
                                }

                                throw PropertyHandlerBase.CreateShort(token.GetInt16());
                            }
                        }

                        // style stays null when only the name was given.
                        values.AddItem(new CssFunctionValue(name, style));

                        continue;
                    }
                    else if (functionName == StringDecoder2.GetString(1580377077))
                    {
                        IMeasurement argument = token.Invert();
                        if (argument == null)
                        {
                            throw PropertyHandlerBase.CreateString(token.GetTitle());
                        }
                        if (argument.GetInt16() != 35)
                        {
                            throw PropertyHandlerBase.CreateString(token.GetTitle());
                        }
                        ColorParser name = ColorParser.Parse(argument.GetLabel());
                        argument = argument.Floor();
                        // The separator argument is required here, so the shortest valid form is a
                        // type-35 token, a type-0 token and a type-36 token.
                        if (argument == null || argument.GetInt16() != 0)
                        {
                            throw PropertyHandlerBase.CreateString(token.GetTitle());
                        }
                        argument = argument.Floor();
                        if (argument == null || argument.GetInt16() != 36)
                        {
                            throw PropertyHandlerBase.CreateString(token.GetTitle());
                        }
                        ColorParser separator = ColorParser.Parse(argument.GetLabel());
                        ColorParser style = null;
                        argument = argument.Floor();
                        if (argument != null)
                        {
                            if (argument.GetInt16() != 0)
                            {
                                throw PropertyHandlerBase.CreateString(token.GetTitle());
                            }
                            argument = argument.Floor();
                            if (argument == null || argument.GetInt16() != 35)
                            {
                                throw PropertyHandlerBase.CreateString(token.GetTitle());
                            }
                            style = ColorParser.Parse(argument.GetLabel());
                            argument = argument.Floor();
                            if (argument != null)
                            {
                                if (argument.GetInt16() == 35 || argument.GetInt16() == 36)
                                {
                                    throw PropertyHandlerBase.CreateIdent(argument.GetLabel());
                                }

                                throw PropertyHandlerBase.CreateShort(token.GetInt16());
                            }
                        }

                        // The constructor takes name, style, separator, which differs from the
                        // argument order name, separator, style.
                        values.AddItem(new ThreePartFunction(name, style, separator));

                        continue;
                    }
                    else
                    {
                        // Lets a subclass accept and add items for its own functions before the
                        // unknown name throws.
                        if (HandleUnknownDirective(functionName, values, token))
                        {
                            continue;
                        }

                        throw PropertyHandlerBase.CreateShort(token.GetInt16());
                    }
                }
                default:
                {
                    throw CharUtils.InvalidValue(token.GetInt16());
                }
            }
        }

        return values;
    }

    /// <summary>
    /// Without a selected entry for this property, the value of a fixed named property of the
    /// declaration is returned, and the declared value is ignored.
    /// </summary>
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        NodeState state = declaration.FindEntryById(index);
        if (state == null || !state.IsSelected())
        {
            return declaration.GetPropertyCssValue(StringDecoder2.GetString(1580377640));
        }

        return ExpandArguments(element, engine, boundary, declaration, value, index);
    }

    /// <summary>
    /// Protected, so subclasses can resolve a value without the selection check. none passes
    /// through. normal becomes none on Before and After boundaries and stays normal elsewhere; e.g.
    /// normal with Before resolves to none.
    /// </summary>
    protected CssValue3 ExpandArguments(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        if (value == Palette.None)
        {
            return value;
        }
        else if (value == Palette.Normal)
        {
            if (boundary == TextBoundary.Before || boundary == TextBoundary.After)
            {
                return Palette.None;
            }

            return Palette.Normal;
        }

        // Any other value is cast to a list, so a non-list value throws InvalidCastException.
        CssValueList source = (CssValueList)value;
        CssValueList result = new CssValueList();

        foreach (CssValue3 item in source)
        {
            CssPrimitiveValue primitive = item as CssPrimitiveValue;
            if (primitive != null)
            {
                // A type-24 primitive names an attribute. Its value, or empty text when the
                // element has no such attribute, becomes a new type-24 value.
                if (primitive.PrimitiveType == 24)
                {
                    // With no element, the method returns a value built from empty text at once,
                    // in place of the whole list.
                    if (element == null)
                    {
                        return ColorParser.FromText(string.Empty);
                    }

                    string attribute = element.GetAttribute(primitive.GetStringValue());
                    result.AddItem(new ColorParser(attribute ?? string.Empty, (ushort)24));

                    continue;
                }

                result.AddItem(item);

                continue;
            }

            // Non-primitive items are added to the result unchanged.
            result.AddItem(item);
        }

        return result;
    }
}
