/// <summary>
/// Resource node whose computed value starts as its default and becomes its own text only when the
/// stored context value equals the text with a looked-up string on each side. The comparison uses
/// StreamCopier.AreEqual with the true flag. SetContext ignores its argument.
/// </summary>
internal sealed class ContextStringNode : ResourceBase
{
	private string contextValue = StringTable5.Lookup(-844700131);
	public ContextStringNode(string nodeValue, ActionBase3 ps) : base()
	{
		text = nodeValue;
		properties = ps;
		isContextDependent = true;
		defaultValue = StringTable5.Lookup(-844727532);
	}
	public override void SetContext(ActionBase3 propertySet)
	{
	}
	public override void Compute()
	{
		computedValue = defaultValue;
		if (StreamCopier.AreEqual(contextValue, StringTable5.Lookup(-844753871) + text + StringTable5.Lookup(-844753871), true))
		{
			computedValue = text;
		}
	}
}
