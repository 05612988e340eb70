/// <summary>
/// A script-callable built-in whose behavior is chosen by its name. Bind(CallInfo, ...) compares
/// GetName() against a fixed list of decoded strings, runs the matching helper on the instance and
/// arguments, records the result on the call context and returns it. Some helpers test a
/// VariableScope, such as whether it holds a key or whether an entry's ReadOnly bit is clear, and
/// return the style sheet's session values. Others read a value from an argument or add an entry to
/// the instance. An unmatched name raises a ScriptException.
/// </summary>
internal sealed class ExpressionFunction : PropertySpec
{
    private IRenderContext3 context;
    public ExpressionFunction(IRenderContext3 pdfContext, string code, ScriptValue scope) : base(scope)
    {
        this.SetName(code);
        context = pdfContext;
    }

    public Operand ResolveValue(VariableScope instance, Operand[] args)
    {
        return this.context.GetDomImplementation().WrapString(StringDecoder2.GetString(1580838060) + instance.GetLabel() + StringDecoder2.GetString(1580709332));
    }

    public static Operand Identity(VariableScope instance, Operand[] args)
    {
        return instance;
    }

    /// <summary>
    /// Wraps the key-presence test for args[0] in a style-sheet session; an empty args array makes
    /// the index throw.
    /// </summary>
    public Operand Evaluate(VariableScope instance, Operand[] args)
    {
        return this.context.GetStyleSheet().CreateSession(instance.ContainsKey(args[0]));
    }

    /// <summary>
    /// Returns GetPrimary() unless the label matches one fixed string and the instance passes
    /// IsDescendantOf; only then does it return GetSecondary().
    /// </summary>
    public Operand EvaluateTest(VariableScope instance, Operand[] args)
    {
        if (instance.GetLabel() != StringDecoder2.GetString(1580727742))
            return this.context.GetStyleSheet().GetPrimary();

        if (!IsDescendantOf(instance))
            return this.context.GetStyleSheet().GetPrimary();

        return this.context.GetStyleSheet().GetSecondary();
    }

    /// <summary>
    /// A missing key gives GetPrimary(); a present key gives a session that is true only when the
    /// entry's descriptor lacks the ReadOnly bit.
    /// </summary>
    public Operand TestFlag(VariableScope instance, Operand[] args)
    {
        if (!instance.ContainsKey(args[0]))
            return this.context.GetStyleSheet().GetPrimary();

        Operand value = instance[args[0]];

        return this.context.GetStyleSheet().CreateSession((value.GetDescriptor() & Descriptor.ReadOnly) == 0);
    }

    /// <summary>
    /// After the label check, a failed cast at either step is replaced by EmptyValue.Instance, so
    /// the value is read through SourceKey and then ValueKey with no null reference.
    /// </summary>
    public Operand GetProperty(Operand[] args)
    {
        if (args[0].GetLabel() != StringDecoder2.GetString(1580727742))
            throw new ErrorInfoException((Operand)this.context.GetErrors().CreateTypeError());

        ScriptValue val1 = args[0] as ScriptValue;
        ScriptValue holder = val1 != null ? val1 : EmptyValue.Instance;
        ScriptValue val2 = holder[PropertySpec.SourceKey] as ScriptValue;
        ScriptValue state = val2 != null ? val2 : EmptyValue.Instance;
        return state[PropertySpec.ValueKey];
    }

    /// <summary>
    /// args[1] becomes the new entry's tag through ToString() and args[2] becomes its value; the
    /// same instance is returned after AddEntry.
    /// </summary>
    public Operand Bind(Operand[] args)
    {
        Operand instance = args[0];
        if (instance is not VariableScope)
            throw new ErrorInfoException((Operand)this.context.GetErrors().CreateTypeError());

        string tag = args[1].ToString();
        NamedEntity dataBarXmlConvertor = NamedEntity.Create(this.context, (VariableScope)instance, tag, args[2]);
        ((VariableScope)instance).AddEntry(dataBarXmlConvertor);
        return instance;
    }

    public override Operand Bind(CallInfo context, VariableScope instance, Operand[] args)
    {
        Operand result;

        // Two of the names route to ResolveValue; the first matching comparison wins.
        if (this.GetName() == StringDecoder2.GetString(1580888417))
            result = this.ResolveValue(instance, args);
        else if (this.GetName() == StringDecoder2.GetString(1580888438))
            result = this.ResolveValue(instance, args);
        else if (this.GetName() == StringDecoder2.GetString(1580889037))
            result = Identity(instance, args);
        else if (this.GetName() == StringDecoder2.GetString(1580837896))
            result = this.Evaluate(instance, args);
        else if (this.GetName() == StringDecoder2.GetString(1580837911))
            result = this.EvaluateTest(instance, args);
        else if (this.GetName() == StringDecoder2.GetString(1580837923))
            result = this.TestFlag(instance, args);
        else if (this.GetName() == StringDecoder2.GetString(1580838084))
            result = this.GetProperty(args);
        else if (this.GetName() == StringDecoder2.GetString(1580838099))
            result = this.Bind(args);
        else if (this.GetName() == StringDecoder2.GetString(1580838142))
            result = this.ResolveGetter(instance, args);
        else if (this.GetName() == StringDecoder2.GetString(1580838023))
            result = this.ResolveSetter(instance, args);
        else
            throw new ScriptException(StringDecoder2.GetString(1580838077));

        context.SetResult(result);
        return result;
    }

    public override string ToString()
    {
        return string.Format(StringDecoder2.GetString(1580888175), this.GetName());
    }
}
