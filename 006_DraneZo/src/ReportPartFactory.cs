/// <summary>
/// A syntax handler whose Emit ignores the evaluation context and builds a GraphicsState6 from the
/// stored kind, the stored value and the base Resource cast to PropertyBagBase.
/// </summary>
internal sealed class ReportPartFactory : SyntaxHandler
{
	private readonly ScriptValue2 value;

	private ResultKind2 kind;

	public ReportPartFactory(FillableResource A_0, ResultKind2 A_1, ScriptValue2 A_2)
		: base(A_0)
	{
		kind = A_1;
		value = A_2;
	}

	protected override GraphicsState6 Emit(EvaluationContext2 A_0)
	{
		return new GraphicsState6(kind, value, (PropertyBagBase)Resource);
	}
}
