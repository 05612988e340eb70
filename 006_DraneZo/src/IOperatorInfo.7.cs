using DraneZo;

/// <summary>
/// Pairs the Operator from the imported DraneZo namespace with bool flag queries and string name
/// and value.
/// </summary>
internal interface IOperatorInfo : IDocumentContext3
{
	Operator GetOperator();

	bool IsInline();

	bool IsClosing();

	bool IsBlock();

	bool IsEmpty();

	string GetName();

	string GetValue();
}
