/*
 * Holds a property value as a stored token sequence and turns it into a CSS value only when asked.
 * Evaluate clears the shared _scope, then calls ResolveTokens. ResolveTokens expands selector
 * tokens and rebuilds function tokens, recursing through nested ExpressionValue instances for
 * function arguments. If any selector reports a non-default match state, that state is copied into
 * _scope and resolution stops with null. Evaluate then either falls back to an empty or fallback
 * value, drives dependency resolvers for macro values, or passes the token chain to the handler's
 * ComputeValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// The kind decides how Evaluate finishes. KindMacro values are pushed through dependency
/// resolvers; all other kinds are computed by the handler directly.
/// </summary>
internal sealed class ExpressionValue : NotSupportedWriter
{
    private readonly List<IMeasurement> _tokens;

    private readonly ushort _kind;

    /// <summary>
    /// Written by ResolveTokens and read by Evaluate after resolution. Evaluate resets it first, so
    /// a state left from an earlier evaluation cannot leak into the next one.
    /// </summary>
    private ScopeState _scope;

    /// <summary>
    /// Kind values compared against _kind by Evaluate and IsMacroValue.
    /// </summary>
    internal static ushort KindDefault = 0;

    internal static ushort KindMacro = 1;

    public ExpressionValue(ushort kind, params IMeasurement[] tokens)
        : this(kind)
    {
        _tokens = new List<IMeasurement>();
        // Tokens are stored in the order given. Each one goes through TokenSplitter.Link with a
        // null second argument, and the result is what gets kept.
        foreach (IMeasurement baseProperty in tokens)
        {
            IMeasurement clone = TokenSplitter.Link(baseProperty, null);
            _tokens.Add(clone);
        }
    }

    private ExpressionValue(ushort kind)
        : base(3)
    {
        _kind = kind;
    }

    internal ScopeState GetScope()
    {
        return _scope;
    }

    private void SetScope(ScopeState scope)
    {
        _scope = scope;
    }

    public override string CSSText
    {
        get
        {
            if (_tokens == null)
            {
                return string.Empty;
            }

            // Each token's text is written with no separator between tokens. Types the switch does
            // not map are written with their own ToString.
            using (StringWriter sb = new StringWriter())
            {
                foreach (IMeasurement baseProperty in _tokens)
                {
                    CssValue3 primitive = null;
                    short cssProperty = baseProperty.GetInt16();

                    // Token type codes map to catalog values or to new value objects built with a
                    // unit code. For example, a type 23 token holding 5 becomes CssLength3(5, 2),
                    // and that object's CSSText is written. Types 13 and 14 both use unit code 1,
                    // but type 13 reads an Int32 where type 14 reads a Single.
                    switch (cssProperty)
                    {
                        case 12:
                            primitive = ValueCatalog.Palette.EmptyValue;
                            break;
                        case 0:
                            primitive = ValueCatalog.Palette.ZeroValue;
                            break;
                        case 23:
                            primitive = new CssLength3(baseProperty.GetSingle(), 2);
                            break;
                        case 15:
                            primitive = new CssLength3(baseProperty.GetSingle(), 3);
                            break;
                        case 16:
                            primitive = new CssLength3(baseProperty.GetSingle(), 4);
                            break;
                        case 17:
                            primitive = new CssLength3(baseProperty.GetSingle(), 5);
                            break;
                        case 19:
                            primitive = new CssLength3(baseProperty.GetSingle(), 6);
                            break;
                        case 20:
                            primitive = new CssLength3(baseProperty.GetSingle(), 7);
                            break;
                        case 18:
                            primitive = new CssLength3(baseProperty.GetSingle(), 8);
                            break;
                        case 21:
                            primitive = new CssLength3(baseProperty.GetSingle(), 9);
                            break;
                        case 22:
                            primitive = new CssLength3(baseProperty.GetSingle(), 10);
                            break;
                        case 14:
                            primitive = new CssLength3(baseProperty.GetSingle(), 1);
                            break;
                        case 13:
                            primitive = new CssLength3(baseProperty.GetInt32(), 1);
                            break;
                        case 28:
                            primitive = new CssLength3(baseProperty.GetSingle(), 11);
                            break;
                        case 29:
                            primitive = new CssLength3(baseProperty.GetSingle(), 13);
                            break;
                        case 30:
                            primitive = new CssLength3(baseProperty.GetSingle(), 12);
                            break;
                        case 35:
                            // Types 35 and 36 take the token's label rather than a number and
                            // parse it as a color keyword or a hex color.
                            primitive = ColorParser.ParseKeyword(baseProperty.GetLabel());
                            break;
                        case 36:
                            primitive = ColorParser.ParseHex(baseProperty.GetLabel());
                            break;
                        case 51:
                            primitive = ValueCatalog.Palette.FallbackValue;
                            break;
                        case 44:
                            primitive = new NumericUnitValue(baseProperty.GetSingle(), 28);
                            break;

                        case 45:
                            primitive = new NumericUnitValue(baseProperty.GetSingle(), 29);
                            break;

                        case 46:
                            primitive = new NumericUnitValue(baseProperty.GetSingle(), 30);
                            break;

                        case 63:
                            primitive = new NumericUnitValue(baseProperty.GetSingle(), 35);
                            break;

                        case 52:
                            primitive = new CssLength3(baseProperty.GetSingle(), 31);
                            break;

                        case 53:
                            primitive = new CssLength3(baseProperty.GetSingle(), 32);
                            break;

                        case 54:
                            primitive = new CssLength3(baseProperty.GetSingle(), 33);
                            break;

                        case 55:
                            primitive = new CssLength3(baseProperty.GetSingle(), 34);
                            break;

                        case 57:
                            primitive = ValueCatalog.Palette.ReservedValue;
                            break;
                        case 48:
                            primitive = new CssLength3(baseProperty.GetSingle(), 19);
                            break;
                        case 42:
                            primitive = new CssLength3(baseProperty.GetSingle(), 18);
                            break;

                        default:
                            sb.Write(baseProperty.ToString());
                            break;
                    }

                    if (primitive != null)
                    {
                        sb.Write(primitive.CSSText);
                    }
                }

                return sb.GetStringBuilder().ToString();
            }
        }
        // The text is always derived from the tokens, so it cannot be assigned.
        set => throw new NotSupportedException();
    }

    internal ushort GetKind()
    {
        return _kind;
    }

    public CssValue3 Evaluate(Element6 element, TextBoundary boundary, StyleEngine engine, PropertyHandlerBase handler, int index, CssStyleDeclaration declaration)
    {
        // The property name is looked up from the index because ResolveTokens, the selectors and
        // the shorthand expansion all work with names.
        string name = engine.GetPropertyName(index);
        CssValue3 primitive = null;
        SetScope(default(ScopeState));
        IMeasurement property = null;
        // A fresh visited set is created per evaluation and shared by every nested ResolveTokens
        // call and selector match below it.
        List<IMeasurement> propertyList = ResolveTokens(handler, element, boundary, engine, name, new HashSet<string>());

        // A null list means resolution stopped because a selector set the scope. An empty list
        // keeps the later branches from working on null.
        if (propertyList == null)
        {
            propertyList = new List<IMeasurement>();
        }

        // For a Custom handler, a non-default scope makes Evaluate return null. For others,
        // inherited handlers get EmptyValue and the rest get FallbackValue. With the default kind
        // that value is returned as is, because the token list is empty and nothing overwrites it.
        if (GetScope() != default(ScopeState))
        {
            if (handler.GetValueType() == ValueKind2.Custom)
            {
                return null;
            }
            if (handler.IsInherited())
            {
                primitive = ValueCatalog.Palette.EmptyValue;
                property = TokenSplitter.CreateToken(null, 12, StringDecoder2.GetString(1580722336));
            }
            else
            {
                primitive = ValueCatalog.Palette.FallbackValue;
                property = TokenSplitter.CreateToken(null, 51, StringDecoder2.GetString(1580457627));
            }
        }

        if (_kind == KindMacro)
        {
            // Macro values are not computed here. Each longhand resolver binds the resolved tokens
            // into the declaration, and the result is then read back from the declaration under
            // this property's name.
            List<DependencyResolver> resolvers = GetDependencyResolvers(engine, name);

            if (resolvers.Count > 0)
            {
                StyleSheetParser processor = new StyleSheetParser(engine, engine.GetEnvironment(), element, declaration);

                foreach (DependencyResolver resolver in resolvers)
                {
                    resolver.BindRecursively(engine, processor, declaration, propertyList, this);
                }

                // This only runs when at least one resolver exists. Otherwise primitive keeps
                // whatever the scope check set, or null.
                primitive = declaration.FindEntryByName(name).GetValue();
            }
        }
        else if (handler.GetValueType() == ValueKind2.Custom)
        {
            // Custom handlers keep type 62 tokens through ResolveTokens, so only a leading one is
            // removed here before the chain is built.
            if (propertyList.First().GetInt16() == 62)
            {
                propertyList.RemoveAt(0);
            }

            property = TokenSplitter.ToChain(propertyList).Abs();
            primitive = handler.ComputeValue(property, engine);
        }
        else
        {
            try
            {
                if (propertyList.Count > 0)
                {
                    property = TokenSplitter.ToChain(propertyList).Abs();

                    // Types 12, 51 and 57 map straight to catalog values without calling the
                    // handler, matching the same codes in CSSText.
                    if (property.GetInt16() == 12)
                    {
                        primitive = ValueCatalog.Palette.EmptyValue;
                    }
                    else if (property.GetInt16() == 51)
                    {
                        primitive = ValueCatalog.Palette.FallbackValue;
                    }
                    else if (property.GetInt16() == 57)
                    {
                        primitive = ValueCatalog.Palette.ReservedValue;
                    }
                    else
                    {
                        primitive = handler.ComputeValue(property, engine);
                    }
                }
            }
            catch (Exception ex)
            {
                engine.GetLogger().Error(CharUtils.FromException(ex));

                if (handler.IsInherited())
                {
                    primitive = ValueCatalog.Palette.EmptyValue;
                    property = TokenSplitter.CreateToken(null, 12, StringDecoder2.GetString(1580722336));
                }
                else
                {
                    primitive = ValueCatalog.Palette.FallbackValue;
                    property = TokenSplitter.CreateToken(null, 51, StringDecoder2.GetString(1580457627));
                }
            }
        }

        return primitive;
    }

    internal List<IMeasurement> ResolveTokens(PropertyHandlerBase handler, Element6 element, TextBoundary boundary,
        StyleEngine engine, string propertyName, HashSet<string> visitedRules)
    {
        // Tokens keep their original order. Selector matches are spliced in where the selector
        // stood.
        List<IMeasurement> propertyList = new List<IMeasurement>();

        foreach (IMeasurement baseSubProperty in _tokens)
        {
            IMeasurement sub = baseSubProperty;

            if (sub == null)
            {
                continue;
            }

            // Type 58 tokens are cast to CssSelector and matched against the element. The first
            // selector that reports a non-default match state stops resolution for the whole
            // sequence.
            if (sub.GetInt16() == 58)
            {
                CssSelector selector = (CssSelector)sub;
                List<IMeasurement> matched = selector.Match(element, boundary, engine, handler, propertyName, visitedRules);

                if (selector.GetMatchState() != default(ScopeState))
                {
                    SetScope(selector.GetMatchState());
                    return null;
                }

                propertyList.AddRange(matched);
            }
            else
            {
                IMeasurement resolved = sub;

                // Function-like tokens have their argument tokens walked from Invert through
                // Floor. The arguments are resolved by a nested ExpressionValue of the same kind,
                // and the token is then rebuilt with the resolved arguments.
                if (sub.IsEmpty())
                {
                    IMeasurement resolvedChain = null;
                    IMeasurement argumentChain = null;

                    for (IMeasurement argument = resolved.Invert(); argument != null; argument = argument.Floor())
                    {
                        argumentChain = TokenSplitter.Link(argument, argumentChain);
                    }

                    if (argumentChain != null)
                    {
                        argumentChain = argumentChain.Abs();
                        // The nested value shares the handler, element, engine and visited set, so
                        // selectors inside arguments are matched the same way as top-level ones.
                        ExpressionValue nested = new ExpressionValue(_kind, TokenSplitter.Enumerate(argumentChain).ToArray());
                        List<IMeasurement> nestedTokens = nested.ResolveTokens(handler, element, boundary, engine, propertyName, visitedRules);
                        // The nested scope is copied up, so a match state found inside an argument
                        // stops the outer resolution too.
                        SetScope(nested.GetScope());

                        if (GetScope() != default(ScopeState))
                        {
                            return null;
                        }

                        foreach (IMeasurement nestedToken in nestedTokens)
                        {
                            resolvedChain = TokenSplitter.Link(nestedToken, resolvedChain);
                        }
                    }

                    // When the token has no arguments, or they resolve to nothing, arguments stays
                    // null and is passed as null to the rebuild calls.
                    IMeasurement arguments = null;
                    if (resolvedChain != null)
                    {
                        arguments = resolvedChain.Abs();
                    }

                    string functionName = sub.GetTitle();
                    // The name lookup in FunctionTypes wins over the type-code checks. If nothing
                    // matches, the original token is added unchanged.
                    if (TokenSplitter.FunctionTypes().ContainsKey(functionName))
                    {
                        short functionType = TokenSplitter.FunctionTypes()[functionName];
                        resolved = TokenSplitter.CreateFunction(sub.Ceiling(), functionType, arguments);
                    }
                    else if (sub.GetInt16() == 66)
                    {
                        resolved = TokenSplitter.CreateNamedCall(null, functionName, arguments);
                    }
                    else if (sub.GetInt16() == 41)
                    {
                        resolved = TokenSplitter.CreateCall(null, functionName, arguments);
                    }
                    else if (sub.GetInt16() == 65)
                    {
                        TokenSplitter.WrappedToken wrapped = (TokenSplitter.WrappedToken)sub;
                        resolved = TokenSplitter.CreateWrappedCall(null, arguments, wrapped.GetWrapped());
                    }
                }

                propertyList.Add(resolved);
            }
        }

        // For every handler except Custom, type 62 tokens and type 36 tokens with an empty label
        // are dropped. Custom handlers see the full list.
        if (handler.GetValueType() != ValueKind2.Custom)
        {
            propertyList = propertyList.Where(pp =>
                    pp.GetInt16() != 62 && (pp.GetInt16() != 36 || pp.GetLabel() != string.Empty))
                .ToList();
        }

        return propertyList;
    }

    /// <summary>
    /// A value list counts as a macro value if any ExpressionValue item in it has KindMacro. Any
    /// other value that is not an ExpressionValue returns false.
    /// </summary>
    internal static bool IsMacroValue(CssValue3 value)
    {
        if (value is CssValueList)
        {
            CssValueList list = (CssValueList)value;
            return list.Where(item => item is ExpressionValue)
                .Select(item => (ExpressionValue)item)
                .Any(expression => expression.GetKind() == KindMacro);
        }

        ExpressionValue expressionValue = value as ExpressionValue;

        if (expressionValue == null)
        {
            return false;
        }

        return expressionValue.GetKind() == KindMacro;
    }

    private List<DependencyResolver> GetDependencyResolvers(StyleEngine engine, string propertyName)
    {
        string pName;
        var resolvers = new List<DependencyResolver>();
        int propertyType;
        DependencyResolver property;

        // One resolver per name from ExpandShorthand, in that order. Each handler is cast to
        // DependencyResolver, so a handler of any other type throws InvalidCastException.
        foreach (string propName in engine.ExpandShorthand(propertyName))
        {
            pName = propName;
            propertyType = engine.GetPropertyIndex(pName);
            property = (DependencyResolver)engine.GetProperty(propertyType);
            resolvers.Add(property);
        }

        return resolvers;
    }
}
