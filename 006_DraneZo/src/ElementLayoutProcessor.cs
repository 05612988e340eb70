/*
 * Evaluates a node through a ResultEvaluator. When the node has an entry list, settings built from
 * it are installed into the evaluation context for the evaluation, and the previous settings are
 * put back afterwards.
 */
using System.Collections.Generic;

internal sealed class ElementLayoutProcessor : TransformBase2<ecl>
{
    protected override void Initialize(EvalContext2 context)
    {
        this.evaluator = new ResultEvaluator((AstNode)base.egwg, base.egwg.bler());
        this.entries = luj.dfjl(base.egwg);
    }

    internal override bool IsAlwaysEnabled()
    {
        return true;
    }

    /// <summary>
    /// Builds the evaluator and entries here as well when Initialize has not run. With no entry
    /// list, evaluation uses the context as it is and nothing is restored. Otherwise the current
    /// aoil is saved, the new settings are installed with fvph, and aoil is reinstated after
    /// Evaluate returns.
    /// </summary>
    public EncodedResult LayoutWithOverlay(EvalContext2 context)
    {
        bool flag = this.evaluator == null;
        if (flag)
        {
            this.evaluator = new ResultEvaluator((AstNode)base.egwg, base.egwg.bler());
            this.entries = luj.dfjl(base.egwg);
        }
        Binding3 mem = null;
        EvaluationContext2 evaluationContext = context.enbx;
        bool flag2 = this.entries != null;
        if (flag2)
        {
            mem = evaluationContext.fvnv().aoil;
            SettingsStore settings = ScopeHelper.dlfr(evaluationContext, evaluationContext.fvnv().aoil, false);
            ResultEvaluator.ProcessEntries(evaluationContext, settings, this.entries);
            evaluationContext.fvph(settings);
        }
        EncodedResult result = this.evaluator.Evaluate(context);
        bool flag3 = mem != null;
        if (flag3)
        {
            evaluationContext.fvph(mem);
        }
        return result;
    }

    protected override EncodedResult __nc7c27e8bb8ecefd91b991015(EvalContext2 context)
    {
        return LayoutWithOverlay(context);
    }

    private ResultEvaluator evaluator;

    private List<xhg> entries;
}
