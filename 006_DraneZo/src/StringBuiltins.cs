using System;

/// <summary>
/// String constructor function that owns the fus instance used as the default prototype for the
/// string objects it creates, and adds character-code helpers.
/// </summary>
internal sealed class StringBuiltins : FunctionBase2 {
    private static readonly InternedText functionName;
    private fus state;

    public StringBuiltins(Context6 context, ContextState contextState, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype) : base(context, contextState, functionName) {
        fkmh = functionPrototype;
        // The state has to be set before esxm reads it through GetState, otherwise the descriptor
        // would wrap null.
        SetState(new fus(context, contextState, this, objectPrototype));
        // esxn is one here, whereas the sibling functions in this set use zero.
        esxn = new ValueDescriptor((ScriptValue2)CachedNumber.One, (BindingFlags2)16);
        esxm = new ValueDescriptor((ScriptValue2)GetState(), (BindingFlags2)42);
    }
    static StringBuiltins() {
        functionName = new InternedText(StringDecoder2.GetString(1581139911));
    }
    internal fus GetState() {
        return state;
    }
    private void SetState(fus value) {
        state = value;
    }
    protected override void RegisterFunctions() {
        ArgumentList properties = new ArgumentList(3, false);
        string name = StringDecoder2.GetString(1580838702);
        properties[(CachedString)name] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(FromCharCodes), 1, (BindingFlags2)42), (BindingFlags2)22));
        name = StringDecoder2.GetString(1579513049);
        properties[(CachedString)name] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(FromCodePoints), 1, (BindingFlags2)16), (BindingFlags2)22));
        name = StringDecoder2.GetString(1581204595);
        properties[(CachedString)name] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(JoinTemplate), 1, (BindingFlags2)16), (BindingFlags2)22));
        fkmv(properties);
    }
    /// <summary>
    /// Each argument goes through Checks.gaoz to become a 16-bit code unit, so no surrogate pairs
    /// are formed from larger values. With no arguments the result is the empty string, and a
    /// single argument skips the array allocation.
    /// </summary>
    private static ScriptValue2 FromCharCodes(ScriptValue2 thisValue, ScriptValue2[] args) {
        int count = args.Length;
        if (count == 0) {
            return InternedText.Empty;
        }
        if (args.Length == 1) {
            return InternedText.FromChar((char)Checks.gaoz(args[0]));
        }
        char[] chars = new char[count];
        for (int i = 0; i < chars.Length; i++) {
            ushort code = Checks.gaoz(args[i]);
            chars[i] = (char)code;
        }
        return InternedText.FromString(new string(chars));
    }
    /// <summary>
    /// Builds a string from Unicode code points and encodes those above 0xFFFF as UTF-16 surrogate
    /// pairs. The first invalid argument stops the loop and reports an error that includes that
    /// argument's number.
    /// </summary>
    private ScriptValue2 FromCodePoints(ScriptValue2 thisValue, ScriptValue2[] args) {
        MessageBuilder builder = new MessageBuilder(new BufferSegment<char>(new char[128]));
        CachedNumber number = null;
        bool invalid = false;
        foreach (ScriptValue2 arg in args) {
            number = Checks.gaor(arg);
            int codePoint;
            if (BigNumberHelper.exak(number)) {
                codePoint = (int)number.Value;
                // 1114111 is 0x10FFFF, the highest valid code point.
                if (codePoint < 0 || codePoint > 1114111) {
                    invalid = true;
                    break;
                }
            } else {
                double value = number.Value;
                // A non-integral value fails this check when converting it with gaox changes it,
                // for example 3.5. NaN, infinities and values outside 0..1114111 are rejected as
                // well.
                if (value < 0d || value > 1.114111e+06 || double.IsInfinity(value) || double.IsNaN(value) || Checks.gaox((ScriptValue2)value) != value) {
                    invalid = true;
                    break;
                }
                codePoint = (int)value;
            }
            if (codePoint <= 65535) {
                builder.drvu((char)codePoint);
            } else {
                codePoint -= 65536;
                builder.drvu((char)((codePoint >> 10) + 55296));
                builder.drvu((char)(codePoint % 1024 + 56320));
            }
        }
        if (!invalid) {
            return InternedText.FromString(builder.ToString());
        }
        Context6 context = fkmi;
        ContextState contextState = esxu;
        string message = StringDecoder2.GetString(1579513061);
        string text = number?.ToString();
        // The error is raised through the context, so the null value returned after it only
        // satisfies the signature.
        context.fiwa(ThrowHelper2.CreateAtError(contextState, string.Concat(message, text)));
        return NullValue3.fady;
    }
    /// <summary>
    /// Joins the template parts read from the first argument's cached property, putting argument i
    /// in front of part i when i &gt; 0. Arguments that pass ewzz, and arguments past the end of
    /// args, add nothing.
    /// </summary>
    private ScriptValue2 JoinTemplate(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 template = Checks.gapw(esxu, MfnArrayExtensions.ElementAt(args, 0)).dpxl((ScriptValue2)FunctionCallEmitter.CacheKey);
        njh parts = njh.dwso(esxu, template, false);
        uint count = parts.__nd648bcfb2af5b26097544f09();
        // If the template has no parts, the result is the empty string.
        if (count <= 0u) {
            return InternedText.Empty;
        }
        MessageBuilder builder = new MessageBuilder(0);
        for (int i = 0; i < count; i++) {
            if (i > 0 && i < args.Length && !BigNumberHelper.ewzz(args[i])) {
                builder.drvu(Checks.gapq(args[i]));
            }
            builder.drvu(Checks.gapq(parts.__n262aba43d16d80bf256e52cd((ulong)i)));
        }
        return (ScriptValue2)builder.ToString();
    }
    /// <summary>
    /// A symbol argument is converted with its own ToString rather than gapq. With no arguments the
    /// result is the empty string.
    /// </summary>
    public override ScriptValue2 ReportError(ScriptValue2 thisValue, ScriptValue2[] args) {
        if (args.Length == 0) {
            return InternedText.Empty;
        }
        ScriptValue2 first = args[0];
        SymbolWrapper symbol = (object)first as SymbolWrapper;
        string text;
        if ((ScriptValue2)symbol != (ScriptValue2)null) {
            text = symbol.ToString();
        } else {
            text = Checks.gapq(first);
        }
        return InternedText.FromString(text);
    }
    public override ArrayObject Evaluate(ScriptValue2[] args, ScriptValue2 newTarget) {
        InternedText text;
        if (args.Length == 0) {
            text = InternedText.Empty;
        } else {
            ScriptValue2 first = MfnArrayExtensions.ElementAt(args, 0);
            // The symbol special case applies only when newTarget passes ewzz, which is the same
            // check that selects the default prototype below.
            if (BigNumberHelper.ewzz(newTarget)) {
                if (BigNumberHelper.exan(first)) {
                    return CreateStringObject(InternedText.FromString(((SymbolWrapper)(object)first).ToString()), GetState());
                }
            }
            text = Checks.gapu(args[0]);
        }
        if (BigNumberHelper.ewzz(newTarget)) {
            return CreateStringObject(text, GetState());
        }
        // Otherwise the prototype is resolved from newTarget, and ResolvePrototype supplies the
        // fallback.
        return CreateStringObject(text, esyd(newTarget, new Func<ServiceFactory4, ArrayObject>(ResolvePrototype)));
    }
    private static ArrayObject ResolvePrototype(ServiceFactory4 factory) {
        return factory.GetNetworkService().GetState();
    }
    public StringObject CreateValue(InternedText text) {
        return CreateStringObject(text, GetState());
    }
    private StringObject CreateStringObject(InternedText text, ArrayObject prototype) {
        StringObject result = new StringObject(fkmm(), text);
        result.fkmh = prototype;
        return result;
    }
}
