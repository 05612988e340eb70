/*
 * Evaluates a node that lists members into a new result object. Prepare runs first: it builds one
 * binding and one value evaluator per member and decides whether the fast path applies.
 * EvaluateCore then picks EvaluateSimple, which fills a property table and attaches it in one
 * step, or EvaluateFull, which defines properties one at a time. The full path handles spread
 * sources, methods, computed keys, accessors and the special name that sets the prototype. Each
 * binding caches its key string and structure node across evaluations.
 */
using System;

internal sealed class MemberBindingEmitter : NodeEvaluator
{
    /// <summary>
    /// Ends up true only when every member is a value entry with a static name other than the
    /// special name, and whose value is not function-like.
    /// </summary>
    private bool isSimple;
    /// <summary>
    /// Slot i of both arrays matches member i. Both arrays start empty, so a memberless node still
    /// has valid zero-length arrays.
    /// </summary>
    private NodeEvaluator[] valueEvaluators = new NodeEvaluator[0];
    private MemberBinding[] bindings = new MemberBinding[0];

    public MemberBindingEmitter(TargetContext target)
        : base(target)
    {
        IsCacheable = false;
    }

    protected override void Prepare(EvalContext2 context)
    {
        isSimple = true;
        TargetContext target = (TargetContext)Node;
        // With no members, isSimple stays true and the empty arrays make EvaluateSimple return a
        // fresh empty object.
        if (target.GetMembers().GetCount() == 0)
        {
            return;
        }
        valueEvaluators = new NodeEvaluator[target.GetMembers().GetCount()];
        bindings = new MemberBinding[target.GetMembers().GetCount()];
        for (int i = 0; i < bindings.Length; i++)
        {
            string name = null;
            Node3 member = target.GetMembers()[i];
            Entry entry = member as Entry;
            if (entry != null)
            {
                LiteralToken literal = entry.GetKey() as LiteralToken;
                if (literal != null)
                {
                    name = SyntaxHelpers.FormatLiteral(literal);
                    isSimple &= name != StringTable2.GetString2(2121181158);
                }
                if (!entry.IsComputed())
                {
                    IdentifierNode identifier = entry.GetKey() as IdentifierNode;
                    if (identifier != null)
                    {
                        name = identifier.GetName();
                        isSimple &= name != StringTable2.GetString2(2121181158);
                    }
                }
                bindings[i] = new MemberBinding(name, entry);
                // Only plain value members get an evaluator here. Getters, setters and other kinds
                // force the full path, which builds their functions at evaluation time.
                if (entry.GetKind() == MemberKinds.Init)
                {
                    Node3 value = entry.GetValue();
                    valueEvaluators[i] = NodeEvaluator.Create((Node2)value);
                    isSimple &= !SyntaxHelpers.IsFunctionLike(value);
                }
                else
                {
                    isSimple = false;
                }
            }
            else
            {
                // A constant member is treated as a spread source: it gets no binding, only an
                // evaluator for its expression.
                ConstantNode constant = member as ConstantNode;
                if (constant != null)
                {
                    isSimple = false;
                    bindings[i] = null;
                    valueEvaluators[i] = NodeEvaluator.Create(constant.GetExpression());
                }
                else
                {
                    ErrorReporter.ReportError(StringTable2.GetString2(2122277412), StringTable2.GetString2(2121093527) + (member == null ? null : member.ToString()));
                }
            }
            // Any member without a resolved name, such as a computed key, a constant or an
            // unrecognised node, disables the simple path.
            isSimple &= name != null;
        }
    }

    protected override object EvaluateCore(EvalContext2 context)
    {
        if (isSimple)
        {
            return EvaluateSimple(context);
        }
        return EvaluateFull(context);
    }

    /// <summary>
    /// Relies on Prepare having excluded computed keys, accessors, spreads and the special name, so
    /// every slot has both a name and an evaluator.
    /// </summary>
    private object EvaluateSimple(EvalContext2 context)
    {
        ResultValue2 result = context.Environment.GetRealm().GetIntrinsics().GetObjectFactory().Create(0);
        if (bindings.Length == 0)
        {
            return result;
        }
        FunctionTable table = new FunctionTable(bindings.Length, true);
        for (int i = 0; i < bindings.Length; i++)
        {
            MemberBinding binding = bindings[i];
            ScriptValue evaluated = valueEvaluators[i].Evaluate(context);
            // Stops at the first abrupt completion and returns that value instead of the object,
            // leaving later members unevaluated.
            if (context.IsAbrupt())
            {
                return evaluated;
            }
            ScriptValue value = evaluated.CloneIfNeeded();
            if (binding != null && binding.memberName != null)
            {
                table[(SymbolKey)binding.memberName] = new ValueWrapper2(value, ValueKind2.DataProperty);
            }
        }
        result.SetProperties(table);
        return result;
    }

    private object EvaluateFull(EvalContext2 context)
    {
        EvaluationContext2 environment = context.Environment;
        ResultValue2 result = environment.GetRealm().GetIntrinsics().GetObjectFactory().Create(bindings.Length);
        for (int i = 0; i < bindings.Length; i++)
        {
            MemberBinding binding = bindings[i];
            // A null binding marks a spread member. Its own data properties are copied onto the
            // result, and a value that is not a result object is skipped without error.
            if (binding == null)
            {
                ScriptValue spread = valueEvaluators[i].Evaluate(context);
                if (context.IsAbrupt())
                {
                    return spread;
                }
                ResultValue2 source = spread as ResultValue2;
                if (source == null)
                {
                    continue;
                }
                source.CopyDataProperties(result, null);
                continue;
            }

            Entry entry = binding.entry;
            if (entry.IsMethod())
            {
                // Methods are built by the helper with the result object passed in, named after
                // their resolved key, and stored as plain data properties.
                SyntaxHelpers.ResolvedReference reference = SyntaxHelpers.ResolveForCall(entry, result, null);
                reference.Target().SetFunctionName(reference.Value(), null, false);
                ValueWrapper2 wrapper = new ValueWrapper2((ScriptValue)reference.Target(), ValueKind2.DataProperty);
                result.DefineOwnProperty(reference.Value(), wrapper);
            }
            else
            {
                // A static name reuses its cached key string. Otherwise the key expression is
                // evaluated and converted to a property key on every evaluation.
                ScriptValue key = binding.ResolveHandle();
                if (key == null)
                {
                    ScriptValue keyValue = SyntaxHelpers.ResolveReference(entry, environment);
                    if (context.IsAbrupt())
                    {
                        return keyValue;
                    }
                    key = ValueConverter.ToPropertyKey(keyValue);
                }
                if (entry.GetKind() == MemberKinds.Init)
                {
                    NodeEvaluator evaluator = valueEvaluators[i];
                    ScriptValue evaluated = evaluator.Evaluate(context);
                    if (context.IsAbrupt())
                    {
                        return evaluated;
                    }
                    ScriptValue value = evaluated.CloneIfNeeded();
                    // Function-like values take the property key as their function name.
                    if (SyntaxHelpers.IsFunctionLike(evaluator.Node))
                    {
                        ((FunctionBase)value).SetFunctionName(key, null, false);
                    }
                    // The special name changes the prototype instead of defining a property, but
                    // only for an object or null value. Any other value falls through and is
                    // defined as an ordinary property. A computed key never reaches this branch,
                    // because its member name is null.
                    if (binding.memberName == StringTable2.GetString2(2121181158))
                    {
                        if (value.IsObject() || ValueChecks.IsNull(value))
                        {
                            result.SetPrototypeOf(value);
                            continue;
                        }
                    }
                    ValueWrapper2 wrapper = new ValueWrapper2(value, ValueKind2.DataProperty);
                    result.DefineOwnProperty(key, wrapper);
                }
                else if (entry.GetKind() == MemberKinds.Get || entry.GetKind() == MemberKinds.Set)
                {
                    // Each evaluation creates a fresh accessor function from the cached structure
                    // node. It is named with one of two string-table prefixes and given the result
                    // as its home object, and the property fills only the getter or the setter
                    // slot.
                    StructureNode structure = binding.ResolveBinding(environment);
                    CallExpression accessor = new CallExpression(environment, structure, environment.GetScope().Lexical, structure.ResolveKind(), (ResultValue2)null);
                    accessor.SetFunctionName(key, entry.GetKind() == MemberKinds.Get ? StringTable2.GetString2(2122181234) : StringTable2.GetString2(2122052479), false);
                    accessor.SetHomeObject(result);
                    Binding property = new Binding(entry.GetKind() == MemberKinds.Get ? accessor : null, entry.GetKind() == MemberKinds.Set ? accessor : null, ValueKind2.AccessorProperty);
                    result.DefineOwnProperty(key, property);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Per-member data kept for the life of the emitter: the static name, the entry, and a key and
    /// structure node that are built lazily.
    /// </summary>
    private sealed class MemberBinding
    {
        internal readonly string memberName;
        private StringValue key;
        internal readonly Entry entry;
        private StructureNode structure;

        public MemberBinding(string memberName, Entry entry)
        {
            this.memberName = memberName;
            this.entry = entry;
        }

        public StringValue ResolveHandle()
        {
            // The key string is created once and reused. A null name keeps the key null, which
            // tells the caller to compute the key itself.
            key = key ?? (memberName != null ? StringValue.Create(memberName) : null);
            return key;
        }

        public StructureNode ResolveBinding(EvaluationContext2 environment)
        {
            if (structure != null)
            {
                return structure;
            }
            // A value that is not a document context goes to the reporter's type-error call before
            // any structure is built.
            IDocumentContext2 document = entry.GetValue() as IDocumentContext2;
            if (document == null)
            {
                ErrorReporter.ThrowTypeError(environment.GetRealm(), (string)null);
            }
            structure = new StructureNode(document);
            return structure;
        }
    }
}
