using System;

[Serializable]
internal sealed class SerialWriter : NodeRegistry
{
	public override string KindName()
	{
		return StringDecoder2.GetString(1580596975);
	}

	public override bool Process(ExecutionContext context)
	{
		// Each call pushes a new segment that holds the same decoded text.
		string text = StringDecoder2.GetString(1581228109);
		context.__n72e6ed4ee229fc2652542484(new TextSegment2(text, context.__neca8efd5b52613aca6521353()));
		return true;
	}
}
