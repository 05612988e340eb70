/// <summary>
/// Wraps an export declaration node. It creates a SyntaxHandler only when the node has a
/// declaration and runs it on emit. Every emit returns a None result with an Undefined value and
/// the wrapper's properties.
/// </summary>
internal sealed class ViewHandler : WrapperBase<ExportDeclarationNode>
{
	private SyntaxHandler syntaxHandler;

	protected override void Initialize(EvaluationContext2 requisites)
	{
		if (Node.GetDeclaration() != null)
		{
			syntaxHandler = SyntaxHandler.Create(Node.GetDeclaration());
		}
	}

	protected override GraphicsState6 Emit(EvaluationContext2 requisites)
	{
		if (syntaxHandler != null)
		{
			syntaxHandler.Generate(requisites);
		}
		return new GraphicsState6(ResultKind2.None, ScriptValue2.Undefined, (PropertyBagBase)Properties);
	}
}
