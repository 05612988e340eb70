/// <summary>
/// Evaluates a call by opening an ExecutionScope, resolving a target, and having the node in dgxg
/// evaluate against an EvalContext2 with the given this value and arguments. It then turns the
/// EncodedResult into a ScriptValue. ForceEvaluation, set by MarkForced, adds an error report
/// before evaluation and also makes the boolean override take its check path.
/// </summary>
internal sealed class CallExpression : FunctionBase, IPathCombiner
{
    internal bool ForceEvaluation;

    public override ScriptValue Evaluate(ScriptValue thisValue, ScriptValue[] arguments)
    {
        bool directMode = dgxh == Arity.One || dora.fvmv;
        using (ExecutionScope scope = new ExecutionScope(directMode, true))
        {
            try
            {
                // The target is resolved with Undefined as input before being bound to thisValue
                // by dgxv.
                bjj target = dgxw(ScriptValue.Undefined);
                // When forced, an error is reported at the target's cell reference, built from
                // dgxg's Tag between two table strings; the code then continues to evaluate.
                if (ForceEvaluation)
                {
                    CellReference reference = target.aoio;
                    string text = StringTable2.GetString2(2121107170) + dgxg.Tag + StringTable2.GetString2(2121107163);
                    ErrorReporter.bvpl(reference, text);
                }

                dgxv(target, thisValue);
                // Reuses the context held in dora.fvmo; otherwise it builds a fresh one with no
                // prior result.
                EvalContext2 context = dora.fvmo ?? new EvalContext2(dora, (EncodedResult)null);
                EncodedResult result = dgxg.Evaluate(context, this, arguments);
                if (result.dhso == EncodingKind.Throw)
                {
                    ErrorReporter.bvpv(dora, result.dhsp, result);
                }

                // For this record, a Normal result logs Undefined and any other kind logs the
                // value it carries.
                if (context.encd())
                {
                    dora.fvoc().aujx(dgxg.Source.__n52efc67ef1d3a80be662fa18(), result.dhso == EncodingKind.Normal ? ScriptValue.Undefined : result.dhsp);
                }

                // Only a Return result gives its value back; every other kind that reaches this
                // point falls through to Undefined below.
                if (result.dhso == EncodingKind.Return)
                {
                    return result.dhsp;
                }
            }
            finally
            {
                // Sits in finally so dora.fvog runs on every exit path, including a return or an
                // exception.
                dora.fvog();
            }
        }

        return ScriptValue.Undefined;
    }

    internal override bool __n17cffd6c90cfea5601cb2ef8()
    {
        // Returns true when the edpf check on dgxi passes or the call is forced, dgxg's Source is
        // not an nmv, and either dgxg is null or its Source check is not true. A null Source
        // counts as not true, so it also gives true.
        if (ValueChecks.edpf(dgxi) || ForceEvaluation)
        {
            if (!(dgxg?.Source is nmv))
            {
                StructureNode node = dgxg;
                if (node == null)
                {
                    return true;
                }

                bool? flag = node.Source?.__n9638681cf258afdb338a4e9c();
                return (flag == true) ? false : true;
            }
        }

        return false;
    }

    internal void MarkForced()
    {
        ForceEvaluation = true;
    }
}
