/// <summary>
/// Formula node built either through its constructors or through three factories that set its kind
/// to Full, Simple or Named.
/// </summary>
internal sealed class ExpressionNode : FormulaBase
{
	private int depth;

	/// <summary>
	/// The flag chooses Flagged or Unflagged. Only this constructor sets depth, so nodes made any
	/// other way report 0.
	/// </summary>
	internal ExpressionNode(string text, bool flagged, int index, int depth, Reference reference)
		: base(text, flagged ? FormulaKind.Flagged : FormulaKind.Unflagged)
	{
		Assign(index);
		Assign(reference);
		this.depth = depth;
	}

	internal ExpressionNode()
	{
	}

	internal ExpressionNode(string text, FormulaKind kind)
		: base(text, kind)
	{
	}

	internal static ExpressionNode CreateFull(string text, Reference reference, long start, long end)
	{
		// Besides the kind, Full nodes get the text again through Assign, along with the reference
		// and the start and end values.
		ExpressionNode node = new ExpressionNode(text, FormulaKind.Full);
		node.Assign(text);
		node.Assign(reference);
		node.Assign(start);
		node.AssignEnd(end);
		return node;
	}

	internal static ExpressionNode CreateBasic(string text)
	{
		ExpressionNode node = new ExpressionNode(text, FormulaKind.Simple);
		return node;
	}

	internal static ExpressionNode CreateNamed(string text)
	{
		ExpressionNode node = new ExpressionNode(text, FormulaKind.Named);
		return node;
	}

	public int GetDepth()
	{
		return depth;
	}
}
