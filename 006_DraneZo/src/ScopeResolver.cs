/// <summary>
/// Computes a conditional value. LoadSettings must run first: it builds the then and else
/// converters and parses the condition. ComputeValue then evaluates the condition against the
/// context and converts the chosen branch. When the condition is false and there is no else, it
/// yields the empty value, and it always marks the result as computed.
/// </summary>
sealed class ScopeResolver : WrapperBase2<ScopeEntry>
{
    DocumentConverter thenConverter;
    Evaluator condition;
    DocumentConverter elseConverter;
    protected override void LoadSettings(PageContext2 context)
    {
        thenConverter = new DocumentConverter(Inner.GetThen());
        condition = Evaluator.Parse(Inner.GetCondition());
        elseConverter = Inner.GetElse() == null ? null : new DocumentConverter(Inner.GetElse());
    }

    protected override ValueBinding2 ComputeValue(PageContext2 context)
    {
        ValueBinding2 result = ValueBinding2.GetEmpty();
        if (NameFormatter2.IsTrue(condition.Evaluate(context))) { result = thenConverter.Convert(context); }
        else if (elseConverter != null) { result = elseConverter.Convert(context); }
        return result.WithKind(Value2.Computed);
    }
}
