/// <summary>
/// Event and Execute do nothing here. The handler only stores the method text and the dictionary.
/// </summary>
internal sealed class EmptyHandler : ResourceBase
{
	public EmptyHandler(string methodText, ActionBase3 processorDictionary)
	{
		this.ancq = methodText;
		this.anco = processorDictionary;
		this.anct = true;
	}

	public override void HandleEvent(ActionBase3 processorDictionary)
	{
	}

	public override void Execute()
	{
	}
}
