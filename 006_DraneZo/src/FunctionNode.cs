/// <summary>
/// A named script function whose behaviour is chosen by its name each time RegisterVisitor runs.
/// The name picks one helper, which reads the ConfigContext and arguments and usually answers
/// through the page context's style binding, script engine or error factory. Every result is passed
/// to the execution context's Resolve before being returned, and an unknown name throws
/// UnknownFunctionException.
/// </summary>
sealed class FunctionNode : NamedListNode
{
    IPageContext2 pageContext;

    public FunctionNode(IPageContext2 pageContext, string name, ScriptValue prototype)
        : base(prototype)
    {
        SetName(name);
        this.pageContext = pageContext;
    }

    public BoundValue LookupByName(ConfigContext context, BoundValue[] arguments)
    {
        // Builds script text from looked-up pieces around the context's kind and returns whatever
        // the page's script engine evaluates it to.
        return pageContext.GetScriptEngine().Evaluate(StringTable5.Lookup(-844372827) + context.GetKind() + StringTable5.Lookup(-844753667));
    }

    public static BoundValue PassThrough(ConfigContext context, BoundValue[] arguments)
    {
        return context;
    }

    public BoundValue GetElementAt(ConfigContext context, BoundValue[] arguments)
    {
        // Needs at least one argument, because arguments[0] is read without a length check; the
        // Contains result becomes the style.
        return pageContext.GetStyleBinding().CreateStyle(context.Contains(arguments[0]));
    }

    public BoundValue ResolveExists(ConfigContext context, BoundValue[] arguments)
    {
        // Contexts of any other kind get the normal style; only the matching kind can reach the
        // hover style.
        if (context.GetKind() != StringTable5.Lookup(-844735331))
        {
            return pageContext.GetStyleBinding().GetNormalStyle();
        }

        if (IsActive(context))
        {
            return pageContext.GetStyleBinding().GetHoverStyle();
        }

        return pageContext.GetStyleBinding().GetNormalStyle();
    }

    public BoundValue IsMissing(ConfigContext context, BoundValue[] arguments)
    {
        if (!context.Contains(arguments[0]))
        {
            return pageContext.GetStyleBinding().GetNormalStyle();
        }

        BoundValue value = context[arguments[0]];
        // The style is created from true when the value's ReadOnly flag is clear and from false
        // when it is set; a missing key gives the normal style.
        return pageContext.GetStyleBinding().CreateStyle((value.GetParameterKind() & ParameterKind.ReadOnly) == 0);
    }

    public BoundValue GetNestedValue(BoundValue[] arguments)
    {
        if (arguments[0].GetKind() != StringTable5.Lookup(-844735331))
        {
            throw new ScriptRuntimeException((BoundValue)pageContext.GetErrorFactory().CreateTypeError());
        }

        // The as casts fall back to UndefinedValue, so a non-script target or parent is read as
        // undefined instead of raising a null reference error.
        ScriptValue target = arguments[0] as ScriptValue ?? UndefinedValue.Instance;
        ScriptValue parent = target[NamedListNode.ParentKey] as ScriptValue ?? UndefinedValue.Instance;
        return parent[NamedListNode.ValueKey];
    }

    public BoundValue AttachProperty(BoundValue[] arguments)
    {
        BoundValue target = arguments[0];
        if (!(target is ConfigContext))
        {
            throw new ScriptRuntimeException((BoundValue)pageContext.GetErrorFactory().CreateTypeError());
        }

        string name = arguments[1].ToString();
        // The new property is built from the name text and the third argument and added to the
        // target, and the target itself is returned.
        ConfigurableBase property = ConfigurableBase.Create(pageContext, (ConfigContext)target, name, arguments[2]);
        ((ConfigContext)target).AddProperty(property);
        return target;
    }

    public override BoundValue RegisterVisitor(IExecutionContext executionContext, ConfigContext context, BoundValue[] arguments)
    {
        BoundValue result;
        // Names are tested in order and the first match wins; two of the names both lead to
        // LookupByName.
        if (GetName() == StringTable5.Lookup(-844386471))
        {
            result = LookupByName(context, arguments);
        }
        else if (GetName() == StringTable5.Lookup(-844386454))
        {
            result = LookupByName(context, arguments);
        }
        else if (GetName() == StringTable5.Lookup(-844388043))
        {
            result = PassThrough(context, arguments);
        }
        else if (GetName() == StringTable5.Lookup(-844372991))
        {
            result = GetElementAt(context, arguments);
        }
        else if (GetName() == StringTable5.Lookup(-844372964))
        {
            result = ResolveExists(context, arguments);
        }
        else if (GetName() == StringTable5.Lookup(-844372952))
        {
            result = IsMissing(context, arguments);
        }
        else if (GetName() == StringTable5.Lookup(-844372787))
        {
            result = GetNestedValue(arguments);
        }
        else if (GetName() == StringTable5.Lookup(-844372776))
        {
            result = AttachProperty(arguments);
        }
        else if (GetName() == StringTable5.Lookup(-844372749))
        {
            result = EvaluateKeys(context, arguments);
        }
        else if (GetName() == StringTable5.Lookup(-844372852))
        {
            result = EvaluateValues(context, arguments);
        }
        else
        {
            throw new UnknownFunctionException(StringTable5.Lookup(-844372810));
        }

        // Only reached on success; a throw from a helper or from the unknown-name case skips
        // Resolve.
        executionContext.Resolve(result);
        return result;
    }

    public override string ToString()
    {
        return string.Format(StringTable5.Lookup(-844388269), GetName());
    }
}
