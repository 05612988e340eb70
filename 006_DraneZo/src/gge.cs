/// <summary>
/// Defines style property handlers and one abstract value type for a style engine. Each handler
/// reports a key name, value kind, inheritance flag and initial value, and two of them also keep a
/// static registry of named values. The position-kind handler turns a token chain into a list of
/// groups and function values. The font size handler rejects negative lengths and may swap a locked
/// entry's result for Inherit, and the auto handler falls back to the color property.
/// OperatorHolderBase fixes a value type code and an operator for subclasses that supply their own
/// values.
/// </summary>
internal sealed class ValueListParser2 : PropertyHandlerBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580717636);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Position;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    /// <summary>
    /// Walks the tokens through Floor(), building groups that each start with a kind-24 token's raw
    /// label. A kind-0 token closes the open group and adds it to the result. It throws if no group
    /// is open or if it is the last token, so a list cannot end with a separator. A null chain
    /// gives an empty list.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        CssValueList result = new CssValueList(true);
        CssValueList current = null;
        for (IMeasurement token = a; token != null; token = token.Floor())
        {
            short kind = token.GetInt16();
            if (kind == 0)
            {
                if (current == null || token.Floor() == null)
                {
                    throw CharUtils.InvalidValue(token.GetInt16());
                }
                result.AddItem(current);
                current = null;
            }
            else if (kind == 24)
            {
                // A kind-24 token may only start a group, so two of them without a kind-0
                // separator between them throw.
                if (current != null)
                {
                    throw CharUtils.InvalidValue(token.GetInt16());
                }
                current = new CssValueList();
                current.AddItem(new RawCssValue(token.GetLabel()));
            }
            else if (kind == 41)
            {
                string name = token.GetTitle();
                if (name == StringDecoder2.GetString(1580716602))
                {
                    // This function must come directly after the group's label, so a group holds
                    // at most one such function and the function cannot stand alone.
                    if (current == null || current.Length != 1)
                    {
                        throw CharUtils.InvalidValue(token.GetInt16());
                    }
                    IMeasurement argument = token.Invert();
                    if (argument == null)
                    {
                        throw PropertyHandlerBase.CreateFromToken(token);
                    }
                    System.Collections.Generic.List<CssValue3> arguments = new System.Collections.Generic.List<CssValue3>();
                    // Arguments come from the child chain given by Invert(): kind-36 values, each
                    // parsed by ColorParser, alternating with kind-0 separators. For x, separator,
                    // y: x is parsed and argument moves to the separator and then to y. y has no
                    // follower, so Floor() gives null and the loop ends.
                    while (argument != null)
                    {
                        if (argument.GetInt16() != 36)
                        {
                            throw CharUtils.InvalidValue(argument.GetInt16());
                        }
                        IMeasurement following = argument.Floor();
                        arguments.Add(ColorParser.Parse(argument.GetLabel()));
                        if (following != null)
                        {
                            if (following.GetInt16() != 0)
                            {
                                throw CharUtils.InvalidValue(following.GetInt16());
                            }
                            argument = following;
                        }
                        argument = argument.Floor();
                    }
                    // The function joins the open group, which a later separator or the end of the
                    // chain adds to the result.
                    current.AddItem(new FunctionValue(name, arguments.ToArray()));
                }
                else if (name == StringDecoder2.GetString(1580378894))
                {
                    // This function stands on its own outside any group, so it throws when a group
                    // is open.
                    if (current != null)
                    {
                        throw CharUtils.InvalidValue(token.GetInt16());
                    }
                    IMeasurement part = token.Invert();
                    if (part == null)
                    {
                        throw PropertyHandlerBase.CreateFromToken(token);
                    }
                    System.Text.StringBuilder text = new System.Text.StringBuilder();
                    for (; part != null; part = part.Floor())
                    {
                        short partKind = part.GetInt16();
                        // Kind-35 parts are joined with single spaces, so parts a and b give the
                        // text a b, which ColorParser then reads as one value.
                        if (partKind == 35)
                        {
                            if (text.Length != 0)
                            {
                                text.Append(' ');
                            }
                            text.Append(part.GetLabel());
                        }
                        else if (partKind == 36)
                        {
                            // A kind-36 part is taken only as the sole part. Any part before or
                            // after it throws.
                            if (text.Length != 0 || part.Floor() != null)
                            {
                                throw CharUtils.InvalidValue(token.GetInt16());
                            }
                            text.Append(part.GetLabel());
                        }
                        else
                        {
                            throw CharUtils.InvalidValue(token.GetInt16());
                        }
                    }
                    IMeasurement next = token.Floor();
                    if (next != null && next.GetInt16() != 0)
                    {
                        throw CharUtils.InvalidValue(next.GetInt16());
                    }
                    result.AddItem(new FunctionValue(name, new CssValue3[] { ColorParser.Parse(text.ToString()) }));
                    // Moving token onto the separator lets the outer Floor() step past it. If the
                    // outer loop reached that separator itself, it would find no open group and
                    // throw.
                    if (next != null)
                    {
                        token = next;
                    }
                }
                else
                {
                    throw PropertyHandlerBase.CreateFromToken(token);
                }
            }
            else
            {
                throw CharUtils.InvalidValue(token.GetInt16());
            }
        }
        // The last group needs no trailing separator; it is added here.
        if (current != null)
        {
            result.AddItem(current);
        }
        return result;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(true);
    }
}
internal sealed class KeywordValueType : NamedValueParser
{
    private static Registry2<CssValue3> _values;

    /// <summary>
    /// Runs once for the type, so all instances share the three keyword entries. The initial value
    /// Option1 is also the first one registered.
    /// </summary>
    static KeywordValueType()
    {
        _values = new Registry2<CssValue3>();
        _values.Add(StringDecoder2.GetString(1580412310), ValueCatalog.Palette.Option1);
        _values.Add(StringDecoder2.GetString(1580412321), ValueCatalog.Palette.Option2);
        _values.Add(StringDecoder2.GetString(1580412339), ValueCatalog.Palette.Option3);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377737);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Length;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Option1;
    }

    public override Registry2<CssValue3> GetNamedValues()
    {
        return _values;
    }
}
internal sealed class AutoValueResolver : NamedColorParser
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580381531);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Flex;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Auto;
    }

    /// <summary>
    /// A null or Auto value resolves to the color property's computed value for the same element
    /// and boundary, found by its index in the engine. Every other value goes to the base resolver.
    /// </summary>
    public override CssValue3 ResolveValue(Element6 a, StyleEngine b, TextBoundary c, CssStyleDeclaration d, CssValue3 e, int f)
    {
        if (e == null || e == ValueCatalog.Palette.Auto)
        {
            return b.ComputeValue(a, c, b.GetPropertyIndex(ValueKind2.Color));
        }
        return base.ResolveValue(a, b, c, d, e, f);
    }
}
internal sealed class FontSizeValueType : ResolverBase4
{
    private static Registry2<CssValue3> _sizes;

    /// <summary>
    /// Registers eight absolute sizes from 9 to 48, all created with the same second argument 5,
    /// plus the relative Larger and Smaller values. GetInitialValue looks up the same key id as the
    /// 16 entry, so the initial size is that 16 length.
    /// </summary>
    static FontSizeValueType()
    {
        _sizes = new Registry2<CssValue3>();
        _sizes.Add(StringDecoder2.GetString(1580657219), CssLength3.Create(9f, 5));
        _sizes.Add(StringDecoder2.GetString(1580657232), CssLength3.Create(10f, 5));
        _sizes.Add(StringDecoder2.GetString(1580657278), CssLength3.Create(13f, 5));
        _sizes.Add(StringDecoder2.GetString(1580679283), CssLength3.Create(16f, 5));
        _sizes.Add(StringDecoder2.GetString(1580657266), CssLength3.Create(18f, 5));
        _sizes.Add(StringDecoder2.GetString(1580657177), CssLength3.Create(24f, 5));
        _sizes.Add(StringDecoder2.GetString(1580657190), CssLength3.Create(32f, 5));
        _sizes.Add(StringDecoder2.GetString(1580456300), CssLength3.Create(48f, 5));
        _sizes.Add(StringDecoder2.GetString(1580657358), ValueCatalog.Palette.Larger);
        _sizes.Add(StringDecoder2.GetString(1580657373), ValueCatalog.Palette.Smaller);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580726158);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Font;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return _sizes.Get(StringDecoder2.GetString(1580679283));
    }

    public override Registry2<CssValue3> GetNamedValues()
    {
        return _sizes;
    }

    /// <summary>
    /// After the base resolution, a locked declaration entry for property index f turns a result of
    /// primitive type 2, 3 or 4 into Inherit. With no declaration, no entry or an unlocked one, the
    /// base result is returned. When the entry is locked, the cast expects a CssPrimitiveValue and
    /// throws InvalidCastException for any other value.
    /// </summary>
    public override CssValue3 ResolveValue(Element6 a, StyleEngine b, TextBoundary c, CssStyleDeclaration d, CssValue3 e, int f)
    {
        CssValue3 resolved = base.ResolveValue(a, b, c, d, e, f);
        if (d != null)
        {
            NodeState entry = d.FindEntryById(f);
            if (entry != null && entry.IsLocked())
            {
                CssPrimitiveValue primitive = (CssPrimitiveValue)resolved;
                if (primitive.PrimitiveType == 2 || primitive.PrimitiveType == 3 || primitive.PrimitiveType == 4)
                {
                    return ValueCatalog.Palette.Inherit;
                }
            }
        }
        return resolved;
    }

    /// <summary>
    /// The Initial keyword is replaced by the registry's initial size. A CssLength or CssLength3
    /// whose value, read in its own primitive type, is below zero throws through
    /// CharUtils.DuplicateName with its CSS text, so -2 is refused while 0 passes.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        CssValue3 computed = base.ComputeValue(a, b);
        if (computed == ValueCatalog.Palette.Initial)
        {
            return GetInitialValue();
        }
        NotSupportedWriter length = computed as NotSupportedWriter;
        if (length != null && (length is CssLength || length is CssLength3))
        {
            if (length.GetFloatValue(length.PrimitiveType) < 0f)
            {
                throw CharUtils.DuplicateName(length.CSSText);
            }
        }
        return computed;
    }
}
/// <summary>
/// Abstract value that pairs an operator with a collection each subclass supplies through Values.
/// </summary>
internal abstract class OperatorHolderBase : CssValue2, IValueSource
{
    private readonly CssRuleKind _operator;

    public abstract ReadOnlyItems Values { get; }

    /// <summary>
    /// Passes the fixed code 37 to the base and stores the operator, which is readonly and returned
    /// unchanged by Operator.
    /// </summary>
    protected OperatorHolderBase(CssRuleKind a)
        : base(37)
    {
        _operator = a;
    }

    public CssRuleKind Operator
    {
        get
        {
            return _operator;
        }
    }
}
