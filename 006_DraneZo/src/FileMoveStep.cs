/*
 * Moves a file named by two TextSegment2 operands, reporting an error through ProtocolMessage and
 * still returning true when no operands exist or the paths fail its checks.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class FileMoveStep : ComponentRegistry6
{
	private bool initialized = false;

	public FileMoveStep()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public FileMoveStep(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581228214);
	}

	private void InitializeTypes()
	{
		allowedTypes = new Type[] { typeof(TextSegment2), typeof(TextSegment2) };
	}

	public override bool Process(ExecutionContext context)
	{
		if (!context.HasOperands())
		{
			ProtocolMessage.SendError(context, new TypeNameProvider3());
			return true;
		}
		// The first value read is the target and the second is the source.
		TextSegment2 target = context.PeekAbei();
		TextSegment2 source = context.PeekAbei();
		// A path starting with '%' is refused before any file-system access.
		if (source.CharAt(0) == '%' || target.CharAt(0) == '%')
		{
			ProtocolMessage.SendError(context, new TypeNameOperation2());
			return true;
		}
		if (!File.Exists(source.ToText()))
		{
			ProtocolMessage.SendError(context, new TypeNameOperation2());
			return true;
		}
		// File.Move throws if the target already exists, and that exception is not caught here.
		File.Move(source.ToText(), target.ToText());
		return true;
	}
}
