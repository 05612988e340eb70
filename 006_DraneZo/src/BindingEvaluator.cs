/// <summary>
/// Turns a member access into a pooled reference holding the resolved target, a property key, the
/// strict flag and, when the object is a method node, a this value. Prepare runs first: it builds
/// the object evaluator, and it either fixes the key up front (for a plain identifier or a literal)
/// or builds a property evaluator. EvaluateCore tries quick ways to get the target and falls back
/// to full evaluation. It then short-circuits or reports null and undefined targets before renting
/// the reference.
/// </summary>
internal sealed class BindingEvaluator : NodeEvaluator
{
    private readonly NameReference reference;
    private NodeEvaluator objectEvaluator;
    private NodeEvaluator propertyEvaluator;
    private ScriptValue constantProperty;

    public BindingEvaluator(NameReference node) : base(node)
    {
        // Each evaluation rents a new reference from the pool, so the result is not marked
        // cacheable.
        Cacheable = false;
        reference = (NameReference)Node;
    }

    protected override void Prepare(EvalContext2 context)
    {
        objectEvaluator = NodeEvaluator.Create(reference.GetObject());
        if (!reference.IsComputed())
        {
            constantProperty = (ScriptValue)((IdentifierNode)reference.GetProperty()).GetValue();
        }
        else if (reference.GetProperty().GetNodeKind() == NodeKind3.Literal)
        {
            constantProperty = ConstantFactory.Create((LiteralToken)reference.GetProperty());
        }
        // After this, exactly one of constantProperty and propertyEvaluator is set, and the key
        // step in EvaluateCore relies on that.
        if (constantProperty == null)
        {
            propertyEvaluator = NodeEvaluator.Create(reference.GetProperty());
        }
    }

    protected override object EvaluateCore(EvalContext2 context)
    {
        ScriptValue thisValue = null;
        string referenceName = null;
        ScriptValue target = null;
        bool strict = ExecutionScope.IsStrictMode();
        EvaluationContext2 engine = context.Engine;
        SymbolReference symbol = objectEvaluator as SymbolReference;
        if (symbol != null)
        {
            referenceName = symbol.GetIdentifier().Key.Name;
            Binding3 binding;
            // Symbol path: the name is kept for error messages, and if target is still null
            // afterwards the general path below evaluates the object.
            ScopeHelper.TryResolveBinding(engine.GetExecutionContext().LexicalEnvironment, symbol.GetIdentifier(), strict, out binding, out target);
        }
        else
        {
            DefaultEvaluator defaultEvaluator = objectEvaluator as DefaultEvaluator;
            if (defaultEvaluator != null)
            {
                target = defaultEvaluator.Evaluate(context);
            }
            else if (objectEvaluator is MethodNode)
            {
                ArgumentBinder binder = (ArgumentBinder)engine.GetExecutionContext().GetThisBinding();
                thisValue = binder.GetNullValue();
                target = binder.ResolveValue();
            }
        }
        // General path: NoValue from a short-circuited chain is passed straight up, and a
        // reference result is read, its name kept for errors, then handed back to the pool.
        if (target == null)
        {
            object result = objectEvaluator.EvaluateWith(context);
            if (NoValue.Instance == result)
            {
                return NoValue.Instance;
            }
            Reference resultReference = result as Reference;
            if (resultReference != null)
            {
                referenceName = resultReference.GetReferencedName().ToString();
                target = engine.GetValue(resultReference, false);
                engine.ReferencePool.Return(resultReference);
            }
            else
            {
                target = engine.GetValue(result, false);
            }
        }
        if (ValueChecks.IsNullOrUndefined(target))
        {
            // For an optional access or a writable target, a null or undefined target ends as
            // NoValue before the property is evaluated, so no error is raised.
            if (reference.IsOptional() || SyntaxHelpers.IsWritableTarget<Node2>(objectEvaluator.Node))
            {
                return NoValue.Instance;
            }
        }
        ScriptValue property = constantProperty ?? propertyEvaluator.Evaluate(context);
        if (ValueChecks.IsNullOrUndefined(target))
        {
            string name;
            // The error name comes from the constant key or the object's name when the property
            // has no value, and from the converted property otherwise.
            if (!ValueChecks.HasValue(property))
            {
                name = constantProperty?.ToString() ?? referenceName;
            }
            else
            {
                name = ValueConverter.ToPropertyName(property);
            }
            ValueConverter.ReportNullTarget(engine, target, (Node3)reference.GetProperty(), name);
        }
        // Numbers stay numbers on array targets, so arr[3] keeps key 3, and every other case goes
        // through ToPropertyKey.
        ScriptValue key = ValueChecks.IsNumber(property) && target.IsArrayInstance() ? property : ValueConverter.ToPropertyKey(property);
        return context.Engine.ReferencePool.Rent(target, key, strict, thisValue);
    }
}
