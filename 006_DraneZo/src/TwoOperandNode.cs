/// <summary>
/// Base for nodes holding two LayerGrid operands fixed in the constructor; subclasses supply Build
/// and Accept, and may override GetPriority, whose default is 0.
/// </summary>
internal abstract class TwoOperandNode
{

	private LayerGrid first;
	private LayerGrid second;

	internal TwoOperandNode(LayerGrid dictionary, LayerGrid dictionaryLayer) {
		this.SetFirst(dictionary);
		this.SetSecond(dictionaryLayer);
	}

	internal abstract EventKind Build();

	public abstract void Accept(IAcceptor a);

	public virtual int GetPriority()
	{
		return 0;
	}

	public LayerGrid GetFirst() {
		return this.first;
	}

	private void SetFirst(LayerGrid a)
	{
		this.first = a;
	}

	public LayerGrid GetSecond() {
		return this.second;
	}

	private void SetSecond(LayerGrid a)
	{
		this.second = a;
	}
}
