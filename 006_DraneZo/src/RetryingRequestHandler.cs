/// <summary>
/// Runs a do-while loop. The body runs first, and then the condition decides whether to repeat. The
/// loop keeps the last non-empty completion value as its result. Break and continue are matched
/// against this loop's label.
/// </summary>
internal sealed class RetryingRequestHandler : WrapperBase2<DoWhileNode> {
    private DocumentConverter body;

    private string label;

    private Evaluator condition;

    protected override void Initialize(PageContext2 context) {
        this.body = new DocumentConverter(this.Inner.GetBody());
        this.condition = Evaluator.Create(this.Inner.GetCondition());
        this.label = this.Inner.GetLabel() != null ? this.Inner.GetLabel().GetName() : null;
    }

    protected override ValueBinding2 Execute(PageContext2 context) {
        Value2 value = Value2.Empty;
        bool repeat;
        do {
            ValueBinding2 completion = this.body.Evaluate(context);
            if (!completion.Kind.IsEmpty()) {
                value = completion.Kind;
            }

            // An unlabelled continue, or one aimed at this loop's label, goes on to the condition
            // check.
            if (completion.Flags != CellFlags.Continue || context.reference != null && !string.Equals(context.reference, this.label, System.StringComparison.Ordinal)) {
                // A break that is unlabelled, or that names this label, ends the loop normally
                // with the value so far.
                if (completion.Flags == CellFlags.Break) {
                    if (context.reference == null || string.Equals(context.reference, this.label, System.StringComparison.Ordinal)) {
                        return new ValueBinding2(CellFlags.Normal, value, this.Inner);
                    }
                }

                // Any other abnormal completion, such as a break or continue aimed at an outer
                // label, is passed up unchanged.
                if (completion.Flags != CellFlags.Normal) {
                    return completion;
                }
            }

            // The debugger step is reported only when the context is read-only.
            if (context.IsReadOnly()) {
                context.document.GetDebugger().OnStep(this.condition.Location);
            }

            repeat = NameFormatter2.ToBoolean(this.condition.GetValue(context));
        } while (repeat);

        return new ValueBinding2(CellFlags.Normal, value, this.Source);
    }
}
