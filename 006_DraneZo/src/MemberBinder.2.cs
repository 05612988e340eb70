/// <summary>
/// Evaluator for a property node that binds a target name to a value in the execution context. The
/// first BindValue call creates the target evaluator and fixes a default, taken from the node's
/// constant or the resolved type. When neither yields a value, the UnsetDefault sentinel switches
/// to evaluating the type node on every call. The name is then resolved by the evaluator's kind,
/// with a fallback of computing and declaring it. An undefined name returns Unresolved for optional
/// properties or writable targets; otherwise a missing name is reported and the default is bound as
/// a type symbol or a converted value.
/// </summary>
internal sealed class MemberBinder : Evaluator
{
    private readonly PropertyNode2 property;

    private Evaluator targetEvaluator;

    private Evaluator defaultEvaluator;

    private Value2 fixedDefault;

    private bool initialized;

    public MemberBinder(PropertyNode2 dictionary) : base(dictionary)
    {
        this.property = (PropertyNode2)this.Node;
    }

    /// <summary>
    /// This sentinel is compared by reference only, so another PooledString with the same text does
    /// not count as unset.
    /// </summary>
    private static readonly Value2 UnsetDefault = new PooledString(StringTable5.Lookup(-843793028));

    /// <summary>
    /// A non-literal type node that is an ExpressionSource gives its name, interned when NF is
    /// true. A literal node goes through LiteralConverter. Every other case returns UnsetDefault.
    /// </summary>
    internal static Value2 ResolveType(PropertyNode2 dict, bool NF)
    {
        ExpressionSource nameArray = default(ExpressionSource);
        Value2 textStr = null;
        if ((!dict.IsTypeLiteral()))
        {
            nameArray = (dict.GetTypeNode() as ExpressionSource);
            if ((nameArray != null))
            {
                textStr = (NF ? PooledString.Intern(nameArray.GetName()) : PooledString.Of(nameArray.GetName()));
            }
        }
        else if ((dict.GetTypeNode().GetKind() == NodeKind2.Literal))
        {
            textStr = LiteralConverter.ToValue((IdentifierNode)dict.GetTypeNode());
        }

        return (textStr ?? UnsetDefault);
    }

    protected override sealed object BindValue(PageContext2 context)
    {
        string nameKey = null;
        Value2 name = null;
        Value2 outerScope = null;
        if ((!this.initialized))
        {
            this.targetEvaluator = Evaluator.Create(this.property.GetTargetNode());
            if ((this.fixedDefault == null))
            {
                this.fixedDefault = ((this.Node.GetConstantValue() as Value2) ?? MemberBinder.ResolveType(this.property, false));
            }

            // No static default exists, so the type node's evaluator is used and fixedDefault is
            // cleared. The ?? when the default is computed then falls through to that evaluator.
            if (((object)this.fixedDefault == (object)MemberBinder.UnsetDefault))
            {
                this.defaultEvaluator = Evaluator.Create(this.property.GetTypeNode());
                this.fixedDefault = null;
            }

            this.initialized = true;
        }

        bool isIndirect = ConfigFlags.GetDefaultIndirect();
        ExecutionContext cache = context.document;
        ElementEvaluator xRefEntry = (this.targetEvaluator as ElementEvaluator);
        if ((xRefEntry != null))
        {
            ValueBase2.ReferenceKey cacheProviderValueResult = xRefEntry.GetElementInfo();
            nameKey = cacheProviderValueResult.Name.Text;
            ValueBase2 resources = null;
            // Only name is used from this lookup; the resources out value is discarded.
            TypeResolver.FindMatch(cache.GetModule().RootScope, cacheProviderValueResult, isIndirect, out resources, out name);
        }
        else if ((this.targetEvaluator is ValueBinder))
        {
            name = ((ValueBinder)this.targetEvaluator).Bind(context);
        }
        else if ((this.targetEvaluator is ScopeExpression))
        {
            var accessHelper = (ScopeAccessor)cache.GetModule().GetAccessor();
            outerScope = accessHelper.GetOuterScope();
            name = accessHelper.ResolveValue();
        }

        // Reached when no branch set a name, including an element lookup that found nothing. The
        // target is then evaluated directly.
        if ((name == null))
        {
            object candidate = this.targetEvaluator.Compute(context);
            if (((object)Value2.Unresolved == candidate))
            {
                return Value2.Unresolved;
            }

            if ((candidate is EvalOptions))
            {
                EvalOptions symbol = ((EvalOptions)candidate);
                nameKey = symbol.GetName().ToString();
                name = cache.DeclareValue(symbol, false);
                // The symbol is released from the bindings once its value has been declared.
                cache.Bindings.Release(symbol);
            }
            else
            {
                name = cache.DeclareValue(candidate, false);
            }
        }

        // An undefined name skips binding for optional properties and for writable target nodes.
        if ((BigIntegerHelper.IsUndefined(name) && (this.property.IsOptional() || ResolutionHelpers.IsWritableTarget<AstNode>(this.targetEvaluator.Node))))
        {
            return Value2.Unresolved;
        }

        var defaultValue = (this.fixedDefault ?? this.defaultEvaluator.Evaluate(context));
        if (BigIntegerHelper.IsUndefined(name))
        {
            // The text reported is the formatted default when it is named, else the fixed
            // default's text, else the name key captured above, which can be null.
            string defaultValueAsString = (BigIntegerHelper.IsNamed(defaultValue) ? NameFormatter2.Format(defaultValue) : (((this.fixedDefault != null)) ? this.fixedDefault.ToString() : nameKey));
            NameFormatter2.ReportMissing(cache, name, ((Expression4)this.property.GetTypeNode()), defaultValueAsString);
        }

        if (BigIntegerHelper.IsTypeName(defaultValue))
        {
            return this.BindTypeName(cache, name, defaultValue);
        }

        // A primitive default is kept as it is when the name is a reference; otherwise it is
        // converted first.
        Value2 value = ((BigIntegerHelper.IsPrimitive(defaultValue) && name.IsReference()) ? defaultValue : NameFormatter2.Convert(defaultValue));
        return context.document.Bindings.Bind(name, value, isIndirect, outerScope);
    }

    private EvalOptions BindTypeName(ExecutionContext cache, Value2 name, Value2 defaultValueAsName)
    {
        // The default's text is parsed as a type and bound indirectly, with no outer scope.
        TypeSymbol value = cache.GetModule().Types.Parse(defaultValueAsName.ToString());
        return cache.Bindings.Bind(name, value, true, null);
    }
}
