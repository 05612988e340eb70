/*
 * Runs a for statement node. Initialize builds the loop's parts once: a declaration binder or an
 * initializer expression, the condition, the increment, and a resolver for the body. Emit runs
 * them against an EvaluationContext2. When the initializer declares names, Emit pushes a scope
 * holding them, and the finally block puts the saved environment back on every exit. For Let
 * declarations, bindings are copied into a fresh scope before the first test and after each body,
 * so each iteration gets its own copies. The last non-empty body value becomes the loop's
 * completion value.
 */
using System;
using System.Collections.Generic;

sealed class LocalDeclarationEmitter : WrapperBase<ForStatementNode>
{
    ControlLayoutBinder declarationBinder;
    ExpressionBase initExpression;
    ExpressionBase conditionExpression;
    ExpressionBase incrementExpression;
    ResourceResolver6 bodyResolver;
    List<CachedString> boundNames;
    /// <summary>
    /// True only for Let declarations. A Let declaration always fills boundNames, which
    /// CopyBindings depends on.
    /// </summary>
    bool isLetBinding;

    protected override void Initialize(EvaluationContext2 context)
    {
        bodyResolver = new ResourceResolver6(Node.Body());
        if (Node.Initializer() != null)
        {
            if (Node.Initializer().GetKind() == NodeKind5.VariableDeclaration)
            {
                var varstatement = Node.Initializer() as VariableDeclarationNode;
                if (varstatement.GetDeclarationKind() != VariableKind.None)
                {
                    // boundNames stays null when the declaration kind is None, and Emit then
                    // creates no scope.
                    boundNames = new List<CachedString>();
                    ConverterHelper.CollectBoundNames(varstatement, boundNames);
                }
                declarationBinder = new ControlLayoutBinder(varstatement);
                isLetBinding = varstatement.GetDeclarationKind() == VariableKind.Let;
            }
            else
            {
                // An initializer that is not a declaration is cast to ListBackedPropertyHost; the
                // cast throws if the node is not one.
                initExpression = ExpressionBase.Build((ListBackedPropertyHost)Node.Initializer());
            }
        }
        if (Node.Condition() != null)
        {
            conditionExpression = ExpressionBase.Build(Node.Condition());
        }
        if (Node.Increment() != null)
        {
            incrementExpression = ExpressionBase.Build(Node.Increment());
        }
        
    }

    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        DataValueBase env = null;

        var stack = context.Scope;

        if (boundNames != null)
        {
            // The outer environment is saved only on this path, so the finally block restores it
            // only when a scope was pushed.
            env = stack.CurrentFrame().Environment;
            var envBlock = BinderFactory.CreateScope(stack, env, false);

            foreach (var v in boundNames)
            {
                // Const names are registered with SetFlag and all other names with AssignName,
                // before any initializer runs.
                if (declarationBinder.Node.GetDeclarationKind() == VariableKind.Const)
                    envBlock.SetFlag(v, true);
                else
                    envBlock.AssignName(v, false);
            }

            stack.SetEnvironment(envBlock);
        }

        try
        {

            // Initialize sets at most one of initExpression and declarationBinder, so only one of
            // them runs.
            if (initExpression != null)
            {
                initExpression.Evaluate(context);
            }
            else
            {
                if (declarationBinder != null)
                {
                    declarationBinder.Generate(context);
                }
            }

            return RunLoop(context);
        }
        finally
        {

            if (env != null)
                stack.SetEnvironment(env);
        }

    }

    private GraphicsState6 RunLoop(EvaluationContext2 context)
    {
        // Holds the last non-empty body value; it is returned when the condition finally fails.
        ScriptValue2 pending = ScriptValue2.Empty;
        if(isLetBinding)
        {
            CopyBindings(context);
        }

        // The dispatcher exists only while tracing, and the ?. calls make it a no-op otherwise.
        RequestDispatcher dispatcher = context.IsTracing() ? context.Scope.Dispatcher() : null;
        while (true)
        {
            // With no condition, the loop ends only through a break or another non-normal body
            // result.
            if (conditionExpression != null)
            {
                dispatcher?.Process(conditionExpression.Location);
                if(!Checks.IsTrue(conditionExpression.Evaluate(context)))
                    return new GraphicsState6(ResultKind2.Normal, pending, (PropertyBagBase)Origin);
            }

            GraphicsState6 res = bodyResolver.Resolve(context);

            if (!res.value.IsEmpty())
            {
                pending = res.value;
            }

            // An unlabeled break, or one whose label matches this node's label, ends the loop
            // normally with that body's own value.
            if (res.mode == ResultKind2.Break)
            {
                if(context.Label == null || string.Equals(context.Label, Node?.GetFill()?.Name(), StringComparison.Ordinal))
                    return new GraphicsState6(ResultKind2.Normal, res.value, (PropertyBagBase)Origin);
            }

            // A continue aimed at this loop falls through to the next iteration. Any other
            // non-normal result is returned unchanged to the caller, such as a labeled break or
            // continue meant for an outer statement.
            if (res.mode != ResultKind2.Continue || context.Label != null && !string.Equals(context.Label, Node?.GetFill()?.Name(), StringComparison.Ordinal))
            {
                if (res.mode != ResultKind2.Normal)
                {
                    return res;
                }
            }



            // The copy happens before the increment, so the increment updates the new iteration's
            // bindings and leaves the old ones as captured.
            if (isLetBinding)
            {
                CopyBindings(context);
            }

            if (incrementExpression != null)
            {
                dispatcher?.Process(incrementExpression.Location);
                incrementExpression.Run(context);
            }                
        }
    }

    private void CopyBindings(EvaluationContext2 context)
    {
        KeyedRegistry2 edBlock;
        var stack = context.Scope;

        var oldEnv = stack.CurrentFrame().Environment;
        // The new scope hangs off the parent of the current one. It replaces the previous
        // iteration's scope instead of nesting inside it.
        var newEnv = oldEnv.Parent;

        edBlock = BinderFactory.CreateScope(stack, newEnv, false);

        for (int i = 0; i < boundNames.Count; i++)
        {
            var v = boundNames[i];
            // Each bound name's current value is read from the old scope and added as a local of
            // the new one.
            var val = oldEnv.Lookup(v, true);

            edBlock.AddLocal(v, false, val);

        }

        stack.SetEnvironment(edBlock);

    }
}
