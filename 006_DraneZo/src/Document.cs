/*
 * Evaluates a call expression. The callee and argument evaluators are built once, on first use.
 * Each evaluation then computes the target and the arguments, checks the target with Verify, and
 * hands everything to the execution context's Call.
 */
using System.IO;

/// <summary>
/// Element rewriter that does nothing.
/// </summary>
internal struct NoOpVisitor2 : IElementRewriter
{
    /// <summary>
    /// Configures the services.
    /// </summary>
    /// <param name="services">The service collection.</param>
    public void Configure(IServiceCollection services)
    {
    }

    /// <summary>
    /// Initializes from the options.
    /// </summary>
    /// <param name="options">The configuration options.</param>
    public void Initialize(ConfigurationOptions options)
    {
    }
}

/// <summary>
/// Evaluates a call with its arguments.
/// </summary>
internal sealed class CallEmitter : Evaluator
{
    private Evaluator callee;
    private bool hasSpread;
    /// <summary>
    /// Guards Prepare so that evaluators are created only on the first Emit.
    /// </summary>
    private bool initialized;
    private Evaluator[] arguments = new Evaluator[0];

    ///<summary>
    ///Initializes a new instance of the <see cref="CallEmitter" /> class.
    ///</summary>
    ///<param name="n">The call syntax.</param>
    public CallEmitter(CallSyntax n)
        : base(n)
    {
    }

    /// <summary>
    ///Builds the evaluators of the callee and the arguments.
    /// </summary>
    private void Prepare()
    {
        CallSyntax syntax = (CallSyntax)this.BuildNode;
        this.callee = Evaluator.Create(syntax.GetCallee());
        // With no arguments, the empty array from the field initializer stays in place and
        // hasSpread stays false.
        if (syntax.GetArguments().GetCount() <= 0)
        {
            return;
        }
        this.arguments = new Evaluator[syntax.GetArguments().GetCount()];
        for (int k = 0; k < this.arguments.Length; k++)
        {
            AstNode argument = syntax.GetArguments()[k];
            this.arguments[k] = Evaluator.Create(argument);
            // A single spread argument is enough to send the whole call down the spread path.
            this.hasSpread |= argument.GetNodeType() == NodeKind2.SpreadElement;
        }
    }

    /// <summary>
    ///Evaluates the call.
    /// </summary>
    protected override object Emit(PageContext2 context)
    {
        if (!this.initialized)
        {
            this.Prepare();
            this.initialized = true;
        }
        ExecutionContext environment = context.document;
        Value2 target = this.callee.GetValue(context);
        Value2[] args;
        if (this.arguments.Length == 0)
        {
            args = new Value2[0];
        }
        else if (this.hasSpread)
        {
            // Spread arguments can expand to any count, so EvaluateWithSpread builds the array
            // instead of renting one at a fixed length.
            args = Evaluator.EvaluateWithSpread(context, this.arguments);
        }
        else
        {
            // Without spreads the count is known, so a pooled array of that length is rented and
            // filled in argument order.
            args = environment.ArrayPool.Rent(this.arguments.Length);
            Evaluator.EvaluateArguments(context, this.arguments, args);
        }
        context.SetCanvas(this.BuildNode);
        // The target is checked only after the arguments have been evaluated, so argument
        // evaluation runs before a target that fails Verify is reported.
        if (!target.Verify())
        {
            Diagnostics2.ThrowTypeError(environment.GetErrorContext(), this.callee.GetDisplayName() + StringTable5.Lookup(-843813137));
        }
        ArgumentNode result = environment.Call(target, args, target, this.callee);
        // The args array goes back to the pool after Call has returned.
        environment.ArrayPool.Return(args);
        return result;
    }
}
