using System.Collections.Generic;

/// <summary>
/// Evaluates a set of conditional cases against a value, falling through matched cases and using the default case when nothing matches.
/// </summary>
internal sealed class ConditionTable
{
    /// <summary>
    /// Collection of compositions is resolved.
    /// </summary>
    private readonly ReadOnlyArray<SwitchCaseExpression> strategies;

    /// <summary>
    /// Metadata initialized flag.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Data source for quickly resolving composites.
    /// </summary>
    private ConditionTable.Binding[] bindings = System.Array.Empty<ConditionTable.Binding>();

    /// <summary>
    /// Initializes a new instance of the <see cref="ConditionTable" /> class.
    /// </summary>
    /// <param name="strategies">A collection of compositions is resolved.</param>
    public ConditionTable(ReadOnlyArray<SwitchCaseExpression> strategies)
    {
        this.strategies = strategies;
    }

    /// <summary>
    /// A set of custom data elements for caching.
    /// </summary>
    private void InitializeBindings()
    {
        bindings = new ConditionTable.Binding[strategies.Count];
        for (var i = 0; i < bindings.Length; i++)
        {
            bindings[i] = new ConditionTable.Binding(strategies[i]);
        }
    }

    /// <summary>
    /// Evaluates the cases against the passed value. Matching cases are run in order until one ends the evaluation;
    /// when no case matches, evaluation starts again at the default case.
    /// </summary>
    /// <param name="parameter">The evaluation context.</param>
    /// <param name="compartment">The value to match.</param>
    public GraphicsState6 Resolve(EvaluationContext2 parameter, ScriptValue2 compartment)
    {
        // Bindings are built lazily on the first call; the flag is set after building, so
        // concurrent first calls can each build their own array.
        if (!this.initialized)
        {
            this.InitializeBindings();
            this.initialized = true;
        }

        DataValueBase resourceManager = null;
        KeyedRegistry2 instructionSet = null;
        bool isMatchFound = false;
        int defaultIndex = -1;
        ScriptValue2 currentValue = ScriptValue2.Empty;
        PropertyBagBase currentPaint = parameter.GetPaint();
        ConditionTable.Binding[] strategyList = this.bindings;
        int i = 0;
        while (true)
        {
            for (; i < strategyList.Length; i++)
            {
                var currentStrategy = strategyList[i];
                // The declaration scope is opened once, by the first case with declarations, and
                // then reused until it is closed again on a non-matching case.
                if (currentStrategy.Actions != null && resourceManager == null)
                {
                    resourceManager = parameter.Scope.GetFrame().Variables;
                    if (instructionSet == null)
                    {
                        // The registry is created once per call and cleared before each reuse so
                        // earlier bindings do not leak into the next case.
                        instructionSet = BinderFactory.CreateRegistry(parameter.Scope, resourceManager, false);
                    }

                    instructionSet.Clear();
                    EvalSequence.BindDeclarations(instructionSet, currentStrategy.Actions);
                    parameter.Scope.SetVariables(instructionSet);
                }

                if (currentStrategy.Condition == null)
                {
                    // A case with no condition is the default; it is skipped until a match has
                    // occurred, but its position is remembered for the second pass.
                    defaultIndex = i;
                    if (!isMatchFound)
                    {
                        continue;
                    }
                }

                // With no condition the null-conditional yields null, so the default case never
                // sets the match flag itself; it runs only through fall-through or the second
                // pass.
                if (currentStrategy.Condition?.Evaluate(parameter) == compartment)
                {
                    // Once set, the flag stays true, so every later case runs regardless of its
                    // condition; this is the fall-through.
                    isMatchFound = true;
                }

                if (!isMatchFound)
                {
                    // Clean resource management
                    if (resourceManager != null)
                    {
                        parameter.Scope.SetVariables(resourceManager);
                        resourceManager = null;
                    }
                }
                else
                {
                    // Run the matched case; a case that ends the evaluation returns its result at once
                    GraphicsState6 result = currentStrategy.Evaluator.EvaluateNext(parameter);
                    // Any non-normal result ends the evaluation at once, restoring the outer
                    // variables before returning.
                    if (result.mode != ResultKind2.Normal)
                    {
                        if (resourceManager != null)
                        {
                            parameter.Scope.SetVariables(resourceManager);
                        }

                        return result.WithRegion(currentValue);
                    }

                    currentPaint = result.paint;
                    // An empty result keeps the previous value, so the value of the last case that
                    // produced something wins.
                    currentValue = BigNumberHelper.IsEmpty(result.value) ? currentValue : result.value;
                }
            }

            // Stop when some case matched or there is no default; otherwise restart at the default
            // with the flag set so it and every case after it run.
            if (isMatchFound || defaultIndex == -1)
            {
                break;
            }

            isMatchFound = true;
            i = defaultIndex;
        }

        if (resourceManager != null)
        {
            parameter.Scope.SetVariables(resourceManager);
        }

        return new GraphicsState6(ResultKind2.Normal, currentValue, currentPaint);
    }

    /// <summary>
    /// Matching strategy data element.
    /// </summary>
    private sealed class Binding
    {
        /// <summary>
        /// Object assembly strategy.
        /// </summary>
        internal readonly EvalSequence Evaluator;

        /// <summary>
        /// Filtering strategy.
        /// </summary>
        internal readonly ExpressionBase Condition;

        /// <summary>
        /// List of custom metadata.
        /// </summary>
        internal readonly System.Collections.Generic.List<Declaration> Actions;

        /// <summary>
        /// Initializes a new instance of the <see cref="Binding" /> class.
        /// </summary>
        /// <param name="strategy">Strategy.</param>
        public Binding(SwitchCaseExpression strategy)
        {
            Evaluator = new EvalSequence((FillableResource)null, strategy.GetMatchSet());
            Actions = DeclarationTable.Collect(strategy);

            if (strategy.GetExpression() != null)
            {
                Condition = ExpressionBase.Create(strategy.GetExpression());
            }
        }
    }
}
