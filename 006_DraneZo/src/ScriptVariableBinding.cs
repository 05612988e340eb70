/*
 * Runs one script statement against the document's global scope. Initialize inspects the wrapped
 * node once and prepares the single evaluator that matches its kind. Execute, which must run after
 * it, calls that evaluator, stores any declared variable under its name, and records the result
 * under a fixed binding key before returning an empty binding.
 */
using System;
using System.IO;
using System.Linq;

internal sealed class ScriptVariableBinding : WrapperBase2<BindingContext>
{
    private Expression3 expression;

    private Literal literal;

    private Evaluator compoundEvaluator;

    private Evaluator evaluator;

    /// <summary>
    /// Init.
    /// </summary>
    /// <param name="args">Args.</param>
    protected override void Initialize(PageContext2 args)
    {
        BindingIdentifier zO = Inner.GetNode() as BindingIdentifier;
        IdentifierPattern zR = Inner.GetNode() as IdentifierPattern;
        CompileInput zW = Inner.GetNode() as CompileInput;
        // The type checks run in order, so a node matching more than one uses the first branch.
        // Any other node is cast to AstNode, and that cast throws if the node is not one.
        if (zO != null)
        {
            // A missing identifier or name falls back to a fixed string from the lookup table.
            expression = new Expression3(zO.GetIdentifier()?.GetName() ?? StringTable5.Lookup(-844754321), zO.GetInitializer(), zO.IsConstant());
        }
        else if (zR != null)
        {
            literal = new Literal(zR);
        }
        else if (zW != null)
        {
            compoundEvaluator = CompoundAssignment.Create(zW);
        }
        else
        {
            evaluator = Evaluator.Create((AstNode)Inner.GetNode());
        }
    }

    protected override ValueBinding2 Execute(PageContext2 args)
    {
        ValueBase2 docScope = args.document.GetEngine().globalScope;
        Value2 res;
        if (expression != null)
        {
            res = expression.Evaluate(args, docScope);
            string lambdaTransparancy = expression.variableName;
            if (lambdaTransparancy != null)
            {
                // The name is declared in the global scope before the evaluated value is assigned
                // to it.
                docScope.DefineBinding(lambdaTransparancy, false);
                docScope.SetBindingValue(lambdaTransparancy, res);
            }
        }
        else if (literal != null)
        {
            res = literal.Evaluate(args).GetKind();
        }
        else if (compoundEvaluator != null)
        {
            res = compoundEvaluator.Evaluate(args);
        }
        else
        {
            res = evaluator.Evaluate(args);
        }

        ActionBase4 detctRes = res as ActionBase4;
        if (detctRes != null)
        {
            // An action result with no usable target, meaning a null target, a null value or a
            // blank string form, is given the default target name.
            if (detctRes.target == null || detctRes.target.value == null || string.IsNullOrWhiteSpace(detctRes.target.value.ToString()))
            {
                detctRes.SetTarget(StringTable5.Lookup(-844754321), null, false);
            }
        }

        // Every branch ends here, so the latest result is always stored under the same binding
        // key.
        docScope.SetBindingValue(StringTable5.Lookup(-843814542), res);
        return ValueBinding2.GetEmpty();
    }

    /// <summary>
    /// Puts an object to the document scope.
    /// </summary>
    /// <param name="key">Object key.</param>
    /// <param name="obj">Object value.</param>
    /// <param name="scope">Document scope.</param>
    private static void SetScopeValue(string key, Value2 obj, ValueBase2 scope)
    {
        if (scope != null)
        {
            scope.SetBindingValue(key, obj);
        }
        else
        {
            Diagnostics2.Fail(null);
        }
    }
}
