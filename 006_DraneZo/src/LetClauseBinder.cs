using System.Collections.Generic;

internal sealed class LetClauseBinder : LetClauseBase<ForStatementNode>
{
    private VariableDeclarationEvaluator declaration;
    private ExpressionEvaluator initExpression;
    private ExpressionEvaluator condition;
    private ExpressionEvaluator update;
    private StatementEvaluator body;
    private List<string> boundNames;
    private bool perIterationBindings;

    /// <summary>
    /// A var declaration gets no loop bindings because it lives in the enclosing scope. For var,
    /// boundNames stays null and Execute keeps the current environment.
    /// </summary>
    protected override void Prepare(RunContext context)
    {
        body = new StatementEvaluator(Node.Body());
        if (Node.Init() != null)
        {
            if (Node.Init().NodeType() == NodeKind.VariableDeclaration)
            {
                VariableDeclarationNode declarationNode = (VariableDeclarationNode)Node.Init();
                if (declarationNode.Kind() != VariableKind.Var)
                {
                    boundNames = new List<string>();
                    BoundNameCollector.Collect(declarationNode, boundNames);
                }
                declaration = new VariableDeclarationEvaluator(declarationNode);
                // Only let needs a fresh copy per iteration; const values cannot change, so one
                // shared environment is enough.
                perIterationBindings = declarationNode.Kind() == VariableKind.Let;
            }
            else
            {
                initExpression = ExpressionEvaluator.Build((ListSlotStore)Node.Init());
            }
        }
        if (Node.Test() != null)
        {
            condition = ExpressionEvaluator.Build(Node.Test());
        }
        if (Node.Update() != null)
        {
            update = ExpressionEvaluator.Build(Node.Update());
        }
    }

    protected override Completion Execute(RunContext context)
    {
        ScriptEnvironment oldEnvironment = null;
        ExecutionScope scope = context.Scope;
        if (boundNames != null)
        {
            oldEnvironment = scope.GetExecutionContext().LexicalEnvironment;
            // The bindings exist before the initializer runs, so the initializer and the
            // iterations resolve the loop's own names rather than outer ones.
            ScriptEnvironment loopEnvironment = EnvironmentFactory.NewDeclarativeEnvironment(scope, oldEnvironment, false);
            VariableKind kind = declaration.Node.Kind();
            for (int i = 0; i < boundNames.Count; i++)
            {
                string name = boundNames[i];
                if (kind == VariableKind.Const)
                {
                    loopEnvironment.CreateImmutableBinding(name, true);
                }
                else
                {
                    loopEnvironment.CreateMutableBinding(name, false);
                }
            }
            scope.SetLexicalEnvironment(loopEnvironment);
        }
        try
        {
            if (initExpression != null)
            {
                initExpression.Evaluate(context);
            }
            else
            {
                declaration?.Execute(context);
            }
            return RunLoop(context);
        }
        finally
        {
            // Restores the outer environment on every exit, including exceptions, break and
            // return.
            if (oldEnvironment != null)
            {
                scope.SetLexicalEnvironment(oldEnvironment);
            }
        }
    }

    private Completion RunLoop(RunContext context)
    {
        JsValue lastValue = JsValue.Undefined;
        // Making the copy before the first test separates closures created by the initializer from
        // those created in the first body run.
        if (perIterationBindings)
        {
            CreatePerIterationEnvironment(context);
        }
        DebugHandler debugHandler = context.IsDebugging() ? context.Scope.GetDebugHandler() : null;
        // With no test, the loop ends only through break, return or an exception.
        while (true)
        {
            if (condition != null)
            {
                debugHandler?.OnStep(condition.Expression);
                if (!TypeConversion.ToBoolean(condition.Evaluate(context)))
                {
                    return new Completion(CompletionType.Normal, lastValue, Location);
                }
            }
            Completion result = body.Execute(context);
            // A null value means the body produced none, so the last non-null value stays the
            // loop's result.
            if ((object)result.Value != null)
            {
                lastValue = result.Value;
            }
            if (result.Type == CompletionType.Break)
            {
                if (context.Target == null || context.Target == Node?.LabelSet()?.Name())
                {
                    return new Completion(CompletionType.Normal, result.Value, Location);
                }
            }
            // An unlabeled continue, or one aimed at this loop, falls through to the next
            // iteration. Any other non-normal completion, such as return or a break for an outer
            // label, leaves the loop unchanged.
            if (result.Type != CompletionType.Continue || context.Target != null && context.Target != Node?.LabelSet()?.Name())
            {
                if (result.Type != CompletionType.Normal)
                {
                    return result;
                }
            }
            // The new environment is created before update runs, so closures from this body keep
            // their own value. Example: for (let i = 0; i < 3; i++) pushing () => i yields 0, 1,
            // 2.
            if (perIterationBindings)
            {
                CreatePerIterationEnvironment(context);
            }
            if (update != null)
            {
                debugHandler?.OnStep(update.Expression);
                update.Run(context);
            }
        }
    }

    private void CreatePerIterationEnvironment(RunContext context)
    {
        ExecutionScope scope = context.Scope;
        ScriptEnvironment lastIterationEnvironment = scope.GetExecutionContext().LexicalEnvironment;
        // The new environment hangs off the previous one's outer, not off the previous one, so
        // environments never chain across iterations.
        ScriptEnvironment outer = lastIterationEnvironment.Outer;
        DeclarativeEnvironment thisIterationEnvironment = EnvironmentFactory.NewDeclarativeEnvironment(scope, outer, false);
        for (int i = 0; i < boundNames.Count; i++)
        {
            string name = boundNames[i];
            JsValue value = lastIterationEnvironment.GetBindingValue(name, true);
            thisIterationEnvironment.CreateMutableBindingAndInitialize(name, false, value);
        }
        scope.SetLexicalEnvironment(thisIterationEnvironment);
    }
}
