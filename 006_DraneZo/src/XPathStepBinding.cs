/*
 * Runs a loop statement that takes values produced from a right-hand expression, binds each one to
 * a left-hand target and runs a body for it. Initialize examines the left side once and sets the
 * kind, whether it is a pattern, the target evaluator and the names to declare. Evaluation calls
 * TryCreateCursor to evaluate the right side into a SequenceCursor. RunLoop then pulls values,
 * assigns them, runs the body and reports the final completion to the cursor through Visit. Both
 * methods swap the engine's current scope with fvph and put the outer scope back before they
 * return.
 */
using System.Collections.Generic;

internal sealed partial class XPathStepBinding : TransformBase2<AstNode>
{
    private readonly Node3 _left;
    private readonly AstNode _body;
    private readonly Node2 _right;
    private readonly ResolveMode _mode;
    private aayh _bodyExecutor;
    private NodeEvaluator _targetEvaluator;
    private ValueNode2 _targetPattern;
    private NodeEvaluator _rightEvaluator;
    /// <summary>
    /// Set only for LexicalBinding; these names are declared in the scope used while the right side
    /// is evaluated.
    /// </summary>
    private List<string> _boundNames;
    private bool _isPattern;
    private ResultKind _kind;

    /// <summary>
    /// The uni form uses Enumerate mode and the vdy form uses Iterate mode; the two modes differ in
    /// how TryCreateCursor builds the cursor.
    /// </summary>
    public XPathStepBinding(uni statement) : base(statement)
    {
        _left = statement.flah();
        _right = statement.flaj();
        _body = statement.flal();
        _mode = ResolveMode.Enumerate;
    }

    public XPathStepBinding(vdy statement) : base(statement)
    {
        _left = statement.foch();
        _right = statement.focj();
        _body = statement.focl();
        _mode = ResolveMode.Iterate;
    }

    protected override void Initialize(EvalContext2 context)
    {
        _kind = ResultKind.Assignment;
        ArrayNode declaration = _left as ArrayNode;
        if (declaration != null)
        {
            // frkr() of 0 gives VarBinding and any other value gives LexicalBinding; only the
            // first declarator, [0], is used as the target.
            _kind = declaration.frkr() == 0 ? ResultKind.VarBinding : ResultKind.LexicalBinding;
            Node3 target = declaration.frkq()[0].clrm();
            if (_kind == ResultKind.LexicalBinding)
            {
                _boundNames = new List<string>(1);
                SyntaxHelpers.CollectIdentifiers(target, _boundNames);
            }

            ValueNode2 declaredPattern = target as ValueNode2;
            if (declaredPattern != null)
            {
                _isPattern = true;
                _targetPattern = declaredPattern;
            }
            else
            {
                // For a declaration that is not a pattern, the target is cast to IdentifierNode,
                // so any other node type fails here.
                _targetEvaluator = new SymbolReference((IdentifierNode)target);
            }
        }
        else
        {
            ValueNode2 pattern = _left as ValueNode2;
            if (pattern != null)
            {
                _isPattern = true;
                _targetPattern = pattern;
            }
            else
            {
                // Without a declaration, a NameReference gets a BindingEvaluator, and anything
                // that is neither a pattern nor a NameReference is treated as an identifier.
                NameReference member = _left as NameReference;
                if (member != null)
                {
                    _targetEvaluator = new BindingEvaluator(member);
                }
                else
                {
                    _targetEvaluator = new SymbolReference((IdentifierNode)_left);
                }
            }
        }

        _bodyExecutor = new aayh(_body);
        _rightEvaluator = NodeEvaluator.Create(_right);
    }

    protected override EncodedResult __nc7c27e8bb8ecefd91b991015(EvalContext2 context)
    {
        SequenceCursor cursor;
        if (!TryCreateCursor(context, out cursor))
        {
            // When no cursor can be made, the statement completes with kind 0 and Undefined and
            // never runs the body.
            return new EncodedResult((EncodingKind)0, ScriptValue.Undefined, (ResourceStore)egwg);
        }

        return RunLoop(context, _targetEvaluator, _bodyExecutor, cursor, _mode, _kind, ExecutionFlag.None);
    }

    private bool TryCreateCursor(EvalContext2 context, out SequenceCursor cursor)
    {
        EvaluationContext2 engine = context.enbx;
        Binding3 outerScope = engine.fvnv().aoil;
        // The right side is evaluated in a fresh child scope of the current one, holding the bound
        // names declared through DeclareRequired(name, false), and the outer scope is put back
        // before the value is used.
        SettingsStore scope = ScopeHelper.dlfr(engine, outerScope, false);
        if (_boundNames != null)
        {
            foreach (string name in _boundNames)
            {
                scope.DeclareRequired(name, false);
            }
        }

        engine.fvph(scope);
        ScriptValue value = _rightEvaluator.Evaluate(context);
        engine.fvph(outerScope);

        if (_mode == ResolveMode.Enumerate)
        {
            // In Enumerate mode a value accepted by ValueChecks.edpg produces no cursor, so the
            // loop is skipped.
            if (ValueChecks.edpg(value))
            {
                cursor = null;
                return false;
            }

            ResultValue2 source = ValueConverter.crgh(engine.fvnw(), value);
            // The value is converted with crgh and wrapped so that its keys are listed without
            // duplicates across the dord chain.
            cursor = new DistinctNodeSequence(engine, source);
        }
        else
        {
            // In Iterate mode a value that is already a SequenceCursor is used directly; any other
            // value goes through ResolveOrThrow.
            cursor = value as SequenceCursor ?? value.ResolveOrThrow(engine.fvnw(), (CallMode)1, null);
        }

        return true;
    }

    private EncodedResult RunLoop(
        EvalContext2 context,
        NodeEvaluator targetEvaluator,
        aayh bodyExecutor,
        SequenceCursor cursor,
        ResolveMode iterationMode,
        ResultKind kind,
        ExecutionFlag flag)
    {
        EvaluationContext2 engine = context.enbx;
        Binding3 outerScope = engine.fvnv().aoil;
        // This is replaced only by non-null body values, so the loop's result is the last value
        // that any body pass produced.
        ScriptValue lastValue = NoValue.dvhp;
        bool isPattern = _isPattern;
        string name = null;
        // This is the kind passed to Visit in the finally block: 0 at first, then the latest body
        // result's kind, or 2 when an exception escapes.
        EncodingKind completion = (EncodingKind)0;
        // This tells the finally block whether to call Visit. It becomes true once the cursor is
        // exhausted or has produced a value, and it is cleared only where Visit was already
        // called.
        bool closeCursor = false;
        try
        {
            while (true)
            {
                SettingsStore iterationScope = null;
                ResultValue2 next;
                if (!cursor.TryGetNext(out next))
                {
                    closeCursor = true;
                    return new EncodedResult((EncodingKind)0, lastValue, (ResourceStore)egwg);
                }

                // The Restricted check runs for every value pulled, after the cursor has already
                // been advanced.
                if (flag == ExecutionFlag.Restricted)
                {
                    ErrorReporter.bvpo(StringTable2.GetString2(2121180337));
                }

                // The value to bind is read as property Constant.fzqb of each item the cursor
                // returns.
                ScriptValue value = next.GetProperty((ScriptValue)Constant.fzqb);
                closeCursor = true;
                object reference = null;
                if (kind != ResultKind.LexicalBinding)
                {
                    if (!isPattern && targetEvaluator != null)
                    {
                        reference = targetEvaluator.EvaluateWith(context);
                    }
                }
                else
                {
                    // Each pass gets a new scope made from the outer scope, so values bound in one
                    // pass do not carry over to the next.
                    iterationScope = ScopeHelper.dlfr(engine, outerScope, false);
                    if (_boundNames != null)
                    {
                        DeclareBindings(iterationScope);
                    }

                    engine.fvph(iterationScope);
                    if (!isPattern)
                    {
                        IdentifierNode identifier = (IdentifierNode)((ArrayNode)_left).frkq()[0].clrm();
                        // The identifier is the same on every pass, so its name is looked up once
                        // and then reused.
                        name = name ?? identifier.brih();
                        reference = engine.fvoy(name, null);
                    }
                }

                if (context.encd())
                {
                    context.enbx.fvoc().aujw(_left);
                }

                EncodingKind status = (EncodingKind)0;
                if (!isPattern)
                {
                    // encg is checked after the reference is evaluated; when it is true the
                    // assignment is skipped and encc becomes the status.
                    if (context.encg())
                    {
                        closeCursor = true;
                        status = context.encc;
                    }
                    else if (kind == ResultKind.LexicalBinding)
                    {
                        ((Reference)reference).gdhc(value);
                    }
                    else
                    {
                        engine.fvot((Reference)reference, value);
                    }
                }
                else
                {
                    // Patterns are bound through EvaluateNode in the per-iteration scope, which is
                    // null unless the kind is LexicalBinding. The last argument is false only for
                    // VarBinding.
                    value = ExpressionEvaluator.EvaluateNode(context, _targetPattern, value, iterationScope, _kind != ResultKind.VarBinding);
                    status = context.encc;
                }

                // A nonzero status stops the loop before the body runs, and the outer scope is put
                // back first.
                if (status != 0)
                {
                    engine.fvph(outerScope);
                    if (_mode == ResolveMode.AsyncIterate)
                    {
                        cursor.Visit(status);
                        return new EncodedResult(status, value, context.enbz);
                    }

                    // In Enumerate mode the cursor is left to the finally block, which visits it
                    // with the completion recorded so far rather than with this status.
                    if (iterationMode == ResolveMode.Enumerate)
                    {
                        return new EncodedResult(status, value, context.enbz);
                    }

                    // Closed here with the status, so the finally block must not close it again.
                    closeCursor = false;
                    cursor.Visit(status);
                    return new EncodedResult(status, value, context.enbz);
                }

                // The outer scope is put back right after the body, so the next pass starts from
                // the outer scope again.
                EncodedResult result = bodyExecutor.gvns(context);
                engine.fvph(outerScope);
                if ((object)result.dhsp != null)
                {
                    lastValue = result.dhsp;
                }

                // A body result of kind 3, with encb either null or equal to the name from egwg's
                // fklq, ends the loop with kind 0 and lastValue. Any other encb falls through to
                // the checks below.
                if (result.dhso == (EncodingKind)3)
                {
                    if (context.encb == null || context.encb == egwg?.fklq()?.brih())
                    {
                        completion = (EncodingKind)0;
                        return new EncodedResult((EncodingKind)0, lastValue, (ResourceStore)egwg);
                    }
                }

                // A result of kind 4 that matches the same way moves on to the next value at once.
                if (result.dhso == (EncodingKind)4)
                {
                    if (context.encb == null || context.encb == egwg?.fklq()?.brih())
                    {
                        continue;
                    }
                }

                completion = result.dhso;
                // dhst decides whether this result ends the loop. Otherwise the loop keeps going,
                // and completion holds the result's kind for a later Visit.
                if (result.dhst())
                {
                    closeCursor = true;
                    return result;
                }
            }
        }
        catch
        {
            // Recording kind 2 here lets the finally block treat a failing Visit as secondary to
            // the exception that is already propagating.
            completion = (EncodingKind)2;
            throw;
        }
        finally
        {
            if (closeCursor)
            {
                try
                {
                    cursor.Visit(completion);
                }
                catch
                {
                    // A Visit failure after a normal exit propagates. After an exception it is
                    // dropped, so the original exception is the one rethrown.
                    if (completion != (EncodingKind)2)
                    {
                        throw;
                    }
                }
            }

            // The outer scope is restored on every exit, including exceptions thrown while a
            // per-iteration scope was current.
            engine.fvph(outerScope);
        }
    }

    /// <summary>
    /// Collects the names again from the whole declaration on each pass, not from _boundNames. It
    /// declares them in the given scope through DeclareOptional(name, true) when frkr() is Const,
    /// and through DeclareRequired(name, false) otherwise.
    /// </summary>
    private void DeclareBindings(SettingsStore scope)
    {
        ArrayNode declaration = (ArrayNode)_left;
        List<string> names = new List<string>();
        SyntaxHelpers.CollectIdentifiers(declaration, names);
        for (int i = 0; i < names.Count; i++)
        {
            string name = names[i];
            if (declaration.frkr() == DeclarationKind.Const)
            {
                scope.DeclareOptional(name, true);
            }
            else
            {
                scope.DeclareRequired(name, false);
            }
        }
    }

    internal enum ResultKind
    {
        Assignment,
        VarBinding,
        LexicalBinding
    }

    /// <summary>
    /// The uni constructor sets Enumerate and the vdy constructor sets Iterate; RunLoop checks both
    /// _mode and its iterationMode argument.
    /// </summary>
    internal enum ResolveMode
    {
        Enumerate,
        Iterate,
        AsyncIterate
    }

    internal enum ExecutionFlag
    {
        None,
        Restricted
    }

    private sealed partial class DistinctNodeSequence : SequenceCursor
    {
        /// <summary>
        /// Yields each of the source's string keys whose descriptor passes dfyw, then the keys from
        /// the dord chain that this level has not already seen. For example, if the source has "a"
        /// failing dfyw and its dord has "a" passing and "b", only "b" is yielded.
        /// </summary>
        private static IEnumerable<ScriptValue> EnumerateKeys(ResultValue2 source)
        {
            HashSet<ScriptValue> visited = new HashSet<ScriptValue>();
            foreach (ScriptValue key in source.__ne6d128dc96cb8aa47a23d4ac(JsTypeFlags.String))
            {
                ValueWrapper2 descriptor = source.__n7fc08a53332084c7b82fef58(key);
                // A key whose descriptor is the dfyt sentinel is not recorded as visited, so the
                // same key further down the chain can still be yielded.
                if ((object)descriptor == (object)ValueWrapper2.dfyt)
                {
                    continue;
                }

                // The key is recorded before the dfyw check, so a key that is present here but
                // fails dfyw still hides the same key further down the chain.
                visited.Add(key);
                if (!descriptor.dfyw())
                {
                    continue;
                }

                yield return key;
            }

            if ((object)source.dord() == null)
            {
                yield break;
            }

            // Each recursive call removes repeats within its own level, and this check removes
            // keys already seen here, so a key appears at most once across the whole chain.
            foreach (ScriptValue key in EnumerateKeys(source.dord()))
            {
                if (visited.Contains(key))
                {
                    continue;
                }

                yield return key;
            }
        }
    }
}
