internal sealed partial class StringFunctionProvider : ComponentBase
{
    public StringFunctionProvider(BindingContext context, Scope scope, CallContext callContext, FunctionTable functionTable)
        : base(context, scope, FunctionName)
    {
        sourceModel = callContext;
        // The reference context is set before the bindings, because dwup wraps the value
        // GetReferenceContext returns at that moment.
        SetReferenceContext(new ReferenceContext(context, scope, this, functionTable)); dwuq = new Binding((ScriptValue)CoreNames.fqat, (ValueFlags)16); dwup = new Binding((ScriptValue)GetReferenceContext(), (ValueFlags)42);
    }
    static StringFunctionProvider()
    {
        FunctionName = new Descriptor(StringTable.Lookup(-1427711340));
    }
    internal ReferenceContext GetReferenceContext()
    {
        return referenceContext;
    }
    private void SetReferenceContext(ReferenceContext value)
    {
        referenceContext = value;
    }
    protected override void CreateDescriptors()
    {
        // Builds a three-entry descriptor set holding three native functions, each with length 1
        // and wrapped twice in Binding with flags 22, then hands the set to agno.
        var descriptors = new DescriptorSet(3, false);
        // This function is created with flags 42, while the other two use 16.
        descriptors[(PropertyKey)StringTable.Lookup(-1428082078)]
            = new Binding
            (
                new Binding
                (
                    (ScriptValue)new NativeFunction
                    (
                        agnf(),
                        StringTable.Lookup(-1428082078),
                        FromCharCodes,
                        1,
                        (ValueFlags)42
                    ),
                    (ValueFlags)22
                )
            );
        descriptors[(PropertyKey)StringTable.Lookup(-1426200444)]
           = new Binding
            (
                new Binding
                (
                    (ScriptValue)new NativeFunction
                    (
                        agnf(),
                        StringTable.Lookup(-1426200444),
                        (thisValue, arguments) =>
                        {
                            int codePoint;
                            double num;
                            // Output is collected in a www buffer seeded with a 128-char array, so
                            // it is built up without a new string per character.
                            var str = new www(new rqh<char>(new char[128]));
                            CoreNames numeric;
                            foreach (ScriptValue argument in arguments)
                            {
                                // Each argument is converted with KeyResolver.bxsw. When
                                // ValueChecker.fryl accepts the result, fqaj is cast straight to
                                // int and range-checked. Otherwise the double must lie between 0
                                // and 0x10FFFF, be finite and not NaN, and equal its
                                // KeyResolver.bxtc conversion before it is cast.
                                numeric = KeyResolver.bxsw(argument);
                                if (ValueChecker.fryl(numeric))
                                {
                                    codePoint = (int)numeric.fqaj;
                                    if (codePoint < 0 || codePoint > 0x10FFFF)
                                    {
                                        // Any out-of-range argument reports an error through
                                        // agnb.aree and returns jlx.cqtp. Characters already
                                        // collected are discarded.
                                        agnb.aree(ErrorReporter.haow(dwux, StringTable.Lookup(-1426200400) + numeric));
                                        return jlx.cqtp;
                                    }
                                }
                                else
                                {
                                    num = numeric.fqaj;
                                    if (num < 0 || num > 0x10FFFF || double.IsInfinity(num) || double.IsNaN(num) || KeyResolver.bxtc((ScriptValue)num) != num)
                                    {
                                        agnb.aree(ErrorReporter.haow(dwux, StringTable.Lookup(-1426200400) + numeric));
                                        return jlx.cqtp;
                                    }
                                    codePoint = (int)num;
                                }
                                // Code points up to 0xFFFF become a single char, and larger ones
                                // become a surrogate pair. For example, 0x1F600 minus 0x10000 is
                                // 0xF600, whose top ten bits 0x3D give 0xD83D and whose low ten
                                // bits 0x200 give 0xDE00.
                                if (codePoint <= 0xFFFF)
                                {
                                    str.fzwq((char)codePoint);
                                }
                                else
                                {
                                    codePoint -= 0x10000;
                                    str.fzwq((char)((codePoint >> 10) + 0xD800));
                                    str.fzwq((char)((codePoint % 0x400) + 0xDC00));
                                }
                            }
                            return Descriptor.fcsw(str.ToString());
                        },
                        1,
                        (ValueFlags)16
                    ),
                    (ValueFlags)22
                )
            );
        descriptors[(PropertyKey)StringTable.Lookup(-1427646176)]
            = new Binding
            (
                new Binding
                (
                    (ScriptValue)new NativeFunction
                    (
                        agnf(),
                        StringTable.Lookup(-1427646176),
                        BuildRaw,
                        1,
                        (ValueFlags)16
                    ),
                    (ValueFlags)22
                )
            );
        agno(descriptors);
    }
    /// <summary>
    /// No arguments yields Descriptor.fcsd, and a single argument skips the array. Otherwise each
    /// argument is converted with KeyResolver.bxte and cast to char in order, giving exactly one
    /// char per argument.
    /// </summary>
    private static ScriptValue FromCharCodes(ScriptValue thisValue, ScriptValue[] arguments)
    {
        int count = arguments.Length;
        if (count == 0)
        {
            return Descriptor.fcsd;
        }
        if (arguments.Length == 1)
        {
            return Descriptor.fcsw((char)KeyResolver.bxte(arguments[0]));
        }
        var chars = new char[count];
        for (var i = 0; i < chars.Length; i++)
        {
            var code = KeyResolver.bxte(arguments[i]);
            chars[i] = (char)code;
        }
        return Descriptor.fcsw(new string(chars));
    }
    private ScriptValue FromCodePoints(ScriptValue thisValue, ScriptValue[] arguments)
    {
        int codePoint;
        double num;
        var str = new www(new rqh<char>(new char[128]));
        CoreNames numeric;
        foreach (ScriptValue argument in arguments)
        {
            numeric = KeyResolver.bxsw(argument);
            if (ValueChecker.fryl(numeric))
            {
                codePoint = (int)numeric.fqaj;
                if (codePoint < 0 || codePoint > 0x10FFFF)
                {
                    agnb.aree(ErrorReporter.haow(dwux, StringTable.Lookup(-1426200400) + numeric));
                    return jlx.cqtp;
                }
            }
            else
            {
                num = numeric.fqaj;
                if (num < 0 || num > 0x10FFFF || double.IsInfinity(num) || double.IsNaN(num) || KeyResolver.bxtc((ScriptValue)num) != num)
                {
                    agnb.aree(ErrorReporter.haow(dwux, StringTable.Lookup(-1426200400) + numeric));
                    return jlx.cqtp;
                }
                codePoint = (int)num;
            }
            if (codePoint <= 0xFFFF)
            {
                str.fzwq((char)codePoint);
            }
            else
            {
                codePoint -= 0x10000;
                str.fzwq((char)((codePoint >> 10) + 0xD800));
                str.fzwq((char)((codePoint % 0x400) + 0xDC00));
            }
        }
        return Descriptor.fcsw(str.ToString());
    }
    /// <summary>
    /// Converts the first argument to an object, reads its dxu.bgqt property, turns that into a
    /// list with vpo.fsak, and interleaves the list's elements with the later arguments.
    /// </summary>
    private ScriptValue BuildRaw(ScriptValue thisValue, ScriptValue[] arguments)
    {
        var str = KeyResolver.bxub(dwux, ArgumentHelper.happ(arguments, 0)).eovw((ScriptValue)(dxu.bgqt));
        var rawList = vpo.fsak(dwux, str, false);
        var amount = rawList.__n74122be4c8e88d33a20e09d8();
        // A list whose reported length is zero or less yields Descriptor.fcsd.
        if (amount <= 0)
        {
            return Descriptor.fcsd;
        }
        var builder = new www(0);
        for (var i = 0; i < amount; i++)
        {
            // Argument i is inserted before list element i, and never before the first element.
            // For list elements a, b and c with arguments obj, 1 and 2, the result is a1b2c.
            // Arguments past the list length are ignored, and arguments flagged by frya are
            // skipped.
            if (i > 0 && i < arguments.Length && !ValueChecker.frya(arguments[i]))
            {
                builder.fzwq(KeyResolver.bxtv(arguments[i]));
            }
            builder.fzwq(KeyResolver.bxtv(rawList.__n9550ba2647ae6b2cfe428b3f((ulong)i)));
        }
        return (ScriptValue)builder.ToString();
    }
    /// <summary>
    /// No arguments yields Descriptor.fcsd. An ElementNode argument uses its own ToString, and any
    /// other argument goes through KeyResolver.bxtv.
    /// </summary>
    public override ScriptValue Call(ScriptValue thisValue, ScriptValue[] arguments)
    {
        if (arguments.Length == 0)
        {
            return Descriptor.fcsd;
        }
        var arg = arguments[0];
        var strType = (object)arg as ElementNode;
        var str = strType is null ? KeyResolver.bxtv(arg) : strType.ToString();
        return Descriptor.fcsw(str);
    }
    /// <summary>
    /// Takes the value from the first argument, or Descriptor.fcsd when there are none, then wraps
    /// it with a prototype chosen from newTarget.
    /// </summary>
    public override ScriptObject Construct(ScriptValue[] arguments, ScriptValue newTarget)
    {
        Descriptor value;
        if (arguments.Length == 0)
        {
            value = Descriptor.fcsd;
        }
        else
        {
            var thisArg = ArgumentHelper.happ(arguments, 0);
            // When newTarget is flagged by frya and ValueChecker.fryo accepts the first argument,
            // the argument is cast to ElementNode and wrapped at once with this provider's
            // reference context.
            if (ValueChecker.frya(newTarget))
            {
                if (ValueChecker.fryo(thisArg))
                {
                    return CreateStringObject(Descriptor.fcsw(((ElementNode)(object)thisArg).ToString()), GetReferenceContext());
                }
            }
            // Any other first argument is converted through KeyResolver.bxtz.
            value = KeyResolver.bxtz(thisArg);
        }
        // A newTarget flagged by frya gets this provider's reference context as its prototype. Any
        // other newTarget is passed to dwvg together with GetReferenceContextOf, and dwvg supplies
        // the prototype.
        if (ValueChecker.frya(newTarget))
        {
            return CreateStringObject(value, GetReferenceContext());
        }
        return CreateStringObject(value, dwvg(newTarget, GetReferenceContextOf));
    }
    private static ScriptObject GetReferenceContextOf(CallTarget2 target)
    {
        return target.fdra().GetReferenceContext();
    }
    /// <summary>
    /// Wraps an existing descriptor with this provider's reference context and skips the argument
    /// handling of the other Construct overload.
    /// </summary>
    public torrozo Construct(Descriptor value)
    {
        return CreateStringObject(value, GetReferenceContext());
    }
    /// <summary>
    /// The prototype is assigned to the new object's sourceModel after it is constructed with
    /// agnf() and the value.
    /// </summary>
    private torrozo CreateStringObject(Descriptor value, ScriptObject prototype)
    {
        var stringObject = new torrozo(agnf(), value);
        stringObject.sourceModel = prototype;
        return stringObject;
    }
}
