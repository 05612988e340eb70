/*
 * Pops a protocol message from the execution context and pushes its description back as a string
 * literal. The allowed-type list, set by the parameterless constructor, names one ProtocolMessage
 * operand.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class WrapOperation : RecordFactory
{
	private bool initialized;

	public WrapOperation()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public WrapOperation(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580698809);
	}

	private void InitializeAllowedTypes()
	{
		base.allowedTypes = new Type[1] { typeof(ProtocolMessage) };
	}

	public override bool Process(ExecutionContext eventArgs)
	{
		ProtocolMessage message = eventArgs.PopTyped();
		// The result takes the popped message's place on the context, and true signals the step
		// succeeded.
		eventArgs.Append(new StringLiteral(message.GetDescription()));
		return true;
	}
}
