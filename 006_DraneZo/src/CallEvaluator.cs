/*
 * Evaluates a call expression node. Prepare must run first, because it builds the callee and
 * argument evaluators that EvaluateCore uses on every evaluation. Super calls, one special
 * function reached through a plain reference, and ordinary calls each take their own path. All
 * three paths get their arguments from EvaluateArgumentValues. Argument arrays are either computed
 * once in Prepare, when every argument is a literal, or taken from scope.fvmz for a single call
 * and handed back to it afterwards.
 */
using System.Runtime.CompilerServices;

internal sealed class CallEvaluator : NodeEvaluator
{
    /// <summary>
    /// Holds one evaluator per argument and, when every argument is a literal, the values computed
    /// once in Prepare. Both fields start as empty arrays.
    /// </summary>
    private sealed class ArgumentBuffer
    {
        internal NodeEvaluator[] ArgumentNodes = new NodeEvaluator[0];

        internal ScriptValue[] Values = new ScriptValue[0];
    }

    private ArgumentBuffer arguments;

    /// <summary>
    /// True when every argument is a literal. In that case arguments.Values is reused on every
    /// evaluation and must not be passed to fvmz.bsgf.
    /// </summary>
    private bool argumentsPrecomputed;

    private NodeEvaluator callee;

    /// <summary>
    /// Set when any argument is a spread, either directly or one level inside an ldn argument. It
    /// routes evaluation through NodeEvaluator.EvaluateArguments instead of a fixed-size array.
    /// </summary>
    private bool hasSpread;

    public CallEvaluator(mwz node)
        : base(node)
    {
        elau = false;
    }

    protected override void Prepare(EvalContext2 context)
    {
        mwz callNode = (mwz)elav;
        Handle<Node2> argumentNodes = callNode.dmbf();
        callee = NodeEvaluator.Create(callNode.dmbd());

        ArgumentBuffer buffer = new ArgumentBuffer();
        buffer.ArgumentNodes = new NodeEvaluator[argumentNodes.__n9d7342f3e0a87adfed5bdc0e()];
        // allLiterals starts true, so a call with no arguments also counts as precomputed, with an
        // empty Values array.
        bool allLiterals = true;
        for (int i = 0; i < argumentNodes.__n9d7342f3e0a87adfed5bdc0e(); i++)
        {
            Node2 node = argumentNodes[i];
            buffer.ArgumentNodes[i] = NodeEvaluator.Create(node);
            // The bitwise &= and |= keep the loop running over every argument, so each argument
            // gets its evaluator even after the flags are settled.
            allLiterals &= node.__n731c5122cc5a9406caf57605() == NodeKind3.Literal;
            hasSpread |= IsSpread(node);
            ldn ldn = node as ldn;
            if (ldn != null)
            {
                Handle<Node2> nestedNodes = ldn.dbhl();
                for (int j = 0; j < nestedNodes.__n9d7342f3e0a87adfed5bdc0e(); j++)
                {
                    hasSpread |= IsSpread(nestedNodes[j]);
                }
            }
        }

        // Literal arguments are evaluated only here. For example, f(1, 2) stores both values in
        // buffer.Values, and later evaluations return that same array.
        if (allLiterals)
        {
            argumentsPrecomputed = true;
            ScriptValue[] array = new ScriptValue[0];
            if (buffer.ArgumentNodes.Length != 0)
            {
                array = new ScriptValue[buffer.ArgumentNodes.Length];
                NodeEvaluator.EvaluateAll(context, buffer.ArgumentNodes, array);
            }
            buffer.Values = array;
        }

        arguments = buffer;
    }

    /// <summary>
    /// Returns true for a spread node itself, or for a BinaryExpressionSource whose akdm child is a
    /// spread. A null node gives false, because the as-cast also yields null.
    /// </summary>
    private static bool IsSpread(Node3 node)
    {
        BinaryExpressionSource source = node as BinaryExpressionSource;
        bool wrapsSpread = source != null && source.akdm().__n731c5122cc5a9406caf57605() == NodeKind3.SpreadElement;
        return node?.__n731c5122cc5a9406caf57605() == NodeKind3.SpreadElement | wrapsSpread;
    }

    protected override object EvaluateCore(EvalContext2 context)
    {
        if (callee.elav.__n731c5122cc5a9406caf57605() == NodeKind3.Super)
        {
            return EvaluateSuperCall(context);
        }

        object obj = callee.EvaluateWith(context);
        // A NoValue result from the callee is passed straight through, and no arguments are
        // evaluated.
        if (obj == NoValue.dvhp)
        {
            return NoValue.dvhp;
        }

        EvaluationContext2 scope = context.enbx;
        ScriptValue function = scope.fvor(obj, false);
        // When edpg holds for the resolved function and this call node is a writable target, the
        // call yields NoValue without evaluating any arguments.
        if (ValueChecks.edpg(function) && SyntaxHelpers.IsWritableTarget<Node2>(elav))
        {
            return NoValue.dvhp;
        }

        Reference reference = obj as Reference;
        // This path is taken only for a non-gdgy reference whose gdgt equals Constant.fzpt and
        // which resolves to the very function from scope.fvnw().ezoz().ffaf().
        if (reference != null && object.ReferenceEquals(function, scope.fvnw().ezoz().ffaf()) && !reference.gdgy() && reference.gdgt() == Constant.fzpt)
        {
            return CallWithBinding(context, function, scope, reference);
        }

        CheckCallee((mwz)elav);
        ScriptValue thisValue;
        // The this value is gdgz when gdgy holds. Otherwise it is the base, resolved through fvmw
        // when edpg holds for it and that lookup succeeds, or else the base's default value read
        // as a Binding3. Calls without a reference get NoValue.
        if (reference != null)
        {
            if (reference.gdgy())
            {
                thisValue = reference.gdgz();
            }
            else
            {
                ScriptValue baseValue = reference.gdgs();
                ScriptValue resolved;
                if (ValueChecks.edpg(baseValue) && scope.fvmw.__nf6fda657a73ade9874d8e95c(scope, reference, out resolved))
                {
                    thisValue = resolved;
                }
                else
                {
                    thisValue = ((Binding3)baseValue).GetDefaultValue();
                }
            }
        }
        else
        {
            thisValue = NoValue.dvhp;
        }

        // Arguments are evaluated after the callee and this value but before the callable checks,
        // so their side effects happen even when the call is then reported as not callable.
        ScriptValue[] array = EvaluateArgumentValues(context);
        // A function that is not an object gets one more chance: fvmw may derive a callable from
        // obj, which replaces function.
        if (!function.IsObject() && !scope.fvmw.__nd213c74b1c85246704164ae2(scope, obj, out function))
        {
            ReportNotCallable(reference, obj, scope);
        }

        IFunctionApplier applier = function as IFunctionApplier;
        if (applier == null)
        {
            ReportNotFunction(reference, obj, scope);
        }

        FunctionBase functionBase = applier as FunctionBase;
        ScriptValue result;
        if (functionBase != null)
        {
            prq callStack = scope.fvnf;
            // edni records the call. When its result exceeds the limit from
            // scope.fvoa().gjpe().fbuh(), bvpw reports it with the stack.
            if (callStack.edni(functionBase, callee, scope.fvnv()) > scope.fvoa().gjpe().fbuh())
            {
                ErrorReporter.bvpw(callStack);
            }

            try
            {
                result = functionBase.Apply(thisValue, array);
            }
            finally
            {
                // The entry is popped even when Apply throws, and the count check stops an empty
                // stack from being popped.
                if (callStack.ednl() > 0)
                {
                    callStack.ednj();
                }
            }
        }
        else
        {
            result = applier.Apply(thisValue, array);
        }

        // Precomputed arrays are shared across evaluations and empty arrays hold nothing, so only
        // a non-empty array built for this call is handed to bsgf.
        if (!argumentsPrecomputed && array.Length != 0)
        {
            scope.fvmz.bsgf(array);
        }

        // fcus is reached only after a normal return from Apply.
        scope.fvmx.fcus(reference);
        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ReportNotFunction(Reference reference, object target, EvaluationContext2 scope)
    {
        string message = string.Format(StringTable2.GetString2(2121096922), reference?.gdgt() ?? target);
        ErrorReporter.bvpl(scope.fvnw(), message);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ReportNotCallable(Reference reference, object target, EvaluationContext2 scope)
    {
        string message = ((reference == null) ? (target != null ? target.ToString() : null) + StringTable2.GetString2(2121421837) : string.Format(StringTable2.GetString2(2121093430), reference.gdgt()));
        ErrorReporter.bvpl(scope.fvnw(), message);
    }

    /// <summary>
    /// Uses only the first argument; any extra arguments are evaluated but ignored. With no
    /// arguments the call yields NoValue without touching function. Otherwise function is cast to
    /// ConnectionPoolBase.
    /// </summary>
    private ScriptValue CallWithBinding(EvalContext2 context, ScriptValue function, EvaluationContext2 scope, Reference reference)
    {
        ScriptValue[] array = EvaluateArgumentValues(context);
        if (array.Length == 0)
        {
            return NoValue.dvhp;
        }

        ConnectionPoolBase pool = (ConnectionPoolBase)function;
        ScriptValue argument = array[0];
        bool flag = ExecutionScope.euvy();
        CellReference cell = pool.dgxk;
        bool notWritable = !SyntaxHelpers.IsWritableTarget<Node2>(elav);
        ScriptValue result = pool.cwao(argument, cell, flag, notWritable);
        scope.fvmx.fcus(reference);
        return result;
    }

    /// <summary>
    /// The binder is read from scope.fvnv().aoit() twice: first to get this and the super
    /// constructor, and again to bind the result of Combine.
    /// </summary>
    private ScriptValue EvaluateSuperCall(EvalContext2 context)
    {
        EvaluationContext2 scope = context.enbx;
        ArgumentBinder binder = (ArgumentBinder)scope.fvnv().aoit();
        ScriptValue thisValue = scope.fvpa(binder);
        ResultValue2 superConstructor = GetSuperConstructor(binder);
        // A missing super constructor, or one that fails the check, is reported before any
        // arguments are evaluated.
        if (superConstructor == null || !superConstructor.__n17cffd6c90cfea5601cb2ef8())
        {
            ErrorReporter.bvpl(scope.fvnw(), StringTable2.GetString2(2121093383));
        }

        ScriptValue[] array = EvaluateArgumentValues(context);
        ResultValue2 result = ((IPathCombiner)superConstructor).Combine(array, thisValue);
        return ((ArgumentBinder)scope.fvnv().aoit()).Bind(result);
    }

    private static ResultValue2 GetSuperConstructor(ArgumentBinder binder)
    {
        return binder.source.__nbf6bbbe1e956e3d346a21648();
    }

    private static bool CheckCallee(mwz node)
    {
        return false;
    }

    /// <summary>
    /// Returns one of three arrays: the precomputed literal array, the result of EvaluateArguments
    /// when a spread is present, or an array from fvmz.bsge with one slot per argument, filled in
    /// order. With no arguments, a fresh empty array is returned.
    /// </summary>
    private ScriptValue[] EvaluateArgumentValues(EvalContext2 context)
    {
        ArgumentBuffer buffer = arguments;
        ScriptValue[] array = new ScriptValue[0];
        if (argumentsPrecomputed)
        {
            array = buffer.Values;
        }
        else if (buffer.ArgumentNodes.Length != 0)
        {
            if (hasSpread)
            {
                array = NodeEvaluator.EvaluateArguments(context, buffer.ArgumentNodes);
            }
            else
            {
                array = context.enbx.fvmz.bsge(buffer.ArgumentNodes.Length);
                NodeEvaluator.EvaluateAll(context, buffer.ArgumentNodes, array);
            }
        }

        return array;
    }
}
