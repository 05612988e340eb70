/*
 * Opens a stream from a mode and a file name read from the execution context, and hands the stream
 * to the context. Three reserved names map to standard input, output and error. Two more names are
 * rejected with a console message and an error, and any other name opens a file. Failures to open
 * are reported through ProtocolMessage rather than thrown, and Process always returns true.
 */
using System.Runtime.Serialization;

[System.Serializable]
internal sealed class StreamCommand : ComponentRegistry6
{
	private bool initialized = false;

	/// <summary>
	/// initialized is always false at this point, so every parameterless construction fills
	/// allowedTypes; the serialization constructor skips this.
	/// </summary>
	public StreamCommand()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public StreamCommand(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
	{
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new System.Type[2]
		{
			typeof(TextSegment2),
			typeof(TextSegment2)
		};
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580696739);
	}

	public override bool Process(ExecutionContext context)
	{
		// The first PeekAbei call supplies the mode and the second the file name.
		string mode = context.PeekAbei().ToText();
		string fileName = context.PeekAbei().ToText();
		try
		{
			if (fileName.Equals(StringDecoder2.GetString(1580220954)))
			{
				context.__n72e6ed4ee229fc2652542484(new SignableDocumentStream(System.Console.OpenStandardInput(), false));
			}
			else if (fileName.Equals(StringDecoder2.GetString(1580220969)))
			{
				context.__n72e6ed4ee229fc2652542484(new FileBackedStream(System.Console.OpenStandardOutput()));
			}
			else if (fileName.Equals(StringDecoder2.GetString(1580220991)))
			{
				context.__n72e6ed4ee229fc2652542484(new FileBackedStream(System.Console.OpenStandardError()));
			}
			else if (fileName.Equals(StringDecoder2.GetString(1580221133)) || fileName.Equals(StringDecoder2.GetString(1580221149)))
			{
				System.Console.Error.WriteLine(StringDecoder2.GetString(1580221160));
				ProtocolMessage.SendError(context, new TypeTokenTwo());
			}
			else
			{
				// Only the first character of mode counts: 'w' writes and 'a' appends. Anything
				// else, including an empty mode, opens for reading.
				bool isWrite = mode.Length > 0 && mode[0] == 'w';
				bool isAppend = mode.Length > 0 && mode[0] == 'a';
				if (isWrite || isAppend)
				{
					context.__n72e6ed4ee229fc2652542484(new FileBackedStream(fileName, isAppend, context.__n9acda367ca49c49253bc01d2()));
				}
				else
				{
					context.__n72e6ed4ee229fc2652542484(new SignableDocumentStream(fileName));
				}
			}
		}
		catch (System.IO.FileNotFoundException)
		{
			// FileNotFoundException derives from IOException and is caught first, so a missing
			// file gets its own error.
			ProtocolMessage.SendError(context, new TypeNameOperation2());
		}
		catch (System.IO.IOException)
		{
			ProtocolMessage.SendError(context, new TypeNameProvider3());
		}
		return true;
	}
}
