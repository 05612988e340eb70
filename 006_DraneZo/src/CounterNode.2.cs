/// <summary>
/// Resource node whose Compute stores, as a decimal string, the integer that Formatter.Evaluate
/// returns for this node. SetContext does nothing.
/// </summary>
internal sealed class CounterNode : ResourceBase
{
	public CounterNode(string nodeValue, ActionBase3 pset) : base()
	{
		text = nodeValue;
		properties = pset;
	}
	public override void Compute()
	{
		int objectValue = 0;
		objectValue = Formatter.Evaluate(this);
		computedValue = objectValue.ToString();
	}
	public override void SetContext(ActionBase3 propertySet)
	{
	}
}
