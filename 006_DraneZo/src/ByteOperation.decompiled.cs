/*
 * Pops a ConfigTable from the execution context and hands it, with the context, to the
 * two-argument Process overload of the base class. The allowed-type list is set to that single
 * ConfigTable entry by the parameterless constructor.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ByteOperation : FontSubsetter4
{
	private bool initialized;

	public ByteOperation()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public ByteOperation(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581231294);
	}

	private void InitializeAllowedTypes()
	{
		base.allowedTypes = new Type[1] { typeof(ConfigTable) };
	}

	public override bool Process(ExecutionContext eventArgs)
	{
		ConfigTable table = eventArgs.PopTable();
		Process(eventArgs, table);
		// Returning true after delegating tells the caller the step succeeded.
		return true;
	}
}
