/*
 * Serializable reader whose default constructor limits the inherited allowed-type list to
 * NumericValue3, and whose Process copies the value at the top of the context's stack into the
 * shared static lastValue and returns true.
 */
using System.Runtime.Serialization;

[System.Serializable]
internal sealed class PageBoxBinder : ByteReaderBase
{
	private bool initialized;

	public PageBoxBinder()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public PageBoxBinder(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580232758);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new System.Type[1] { typeof(NumericValue3) };
	}

	public override bool Process(ExecutionContext context)
	{
		ByteReaderBase.lastValue = context.PeekSsp().GetValue();
		return true;
	}
}
