/*
 * Processing peeks the RecordBase2 on the context, pushes the value read from it and returns true;
 * an IOException from the read is reported through ProtocolMessage.SendError instead, and nothing
 * is pushed.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
sealed class JgdSurrogate : ComponentRegistry6
{
	private bool initialized = false;

	public JgdSurrogate()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	/// <summary>
	/// Does not call InitializeAllowedTypes.
	/// </summary>
	public JgdSurrogate(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580221082);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[] { typeof(RecordBase2) };
	}

	public override bool Process(ExecutionContext context)
	{
		RecordBase2 record = context.PeekJgd();
		try
		{
			context.Push(record.ReadValue());
		}
		catch (IOException)
		{
			ProtocolMessage.SendError(context, new DescribedItem3());
		}
		return true;
	}
}
