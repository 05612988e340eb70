/// <summary>
/// Abstract visitor that accepts lzq nodes and returns another NodeVisitor through Clone.
/// </summary>
internal abstract class NodeVisitor
{
	public abstract void Accept(lzq node);

	public abstract NodeVisitor Clone();
}
