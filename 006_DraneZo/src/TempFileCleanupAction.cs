/*
 * Node that deletes a file. Processing first checks the context and sends an error if the check
 * fails. It then peeks a TextSegment2 path, sends a different error if it starts with '%', and
 * otherwise passes it to File.Delete. Process always returns true.
 */
using System;
using System.IO;

[Serializable]
internal sealed class TempFileCleanupAction : ComponentRegistry6
{
	private bool initialized = false;

	public TempFileCleanupAction()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	/// <summary>
	/// This serialization constructor does not call InitializeAllowedTypes, so allowedTypes is not
	/// set here.
	/// </summary>
	public TempFileCleanupAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580235466);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[1] { typeof(TextSegment2) };
	}

	public override bool Process(ExecutionContext context)
	{
		if (!context.__n9acda367ca49c49253bc01d2())
		{
			ProtocolMessage.SendError(context, new TypeNameProvider3());
		}
		else
		{
			TextSegment2 path = context.PeekAbei();
			if (path.CharAt(0) == '%')
			{
				ProtocolMessage.SendError(context, new TypeNameOperation2());
			}
			else
			{
				File.Delete(path.ToText());
			}
		}
		return true;
	}
}
