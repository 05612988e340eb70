/// <summary>
/// Converts the value on top of an ExecutionContext to a double. Numeric values are appended
/// directly, and text segments are parsed first, with 0 as the fallback on bad format. Any other
/// value is reported through ProtocolMessage.SendError. Process returns true in every case.
/// </summary>
[System.Serializable]
internal sealed class TypeMarkerSerializer : RecordFactory
{
	private bool initialized = false;

	public TypeMarkerSerializer()
	{
		bool flag = !initialized;
		if (flag)
		{
			// Limits allowedTypes to ProtocolMessage; the serialization constructor skips this
			// step.
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public TypeMarkerSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580235566);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new System.Type[] { typeof(ProtocolMessage) };
	}

	public override bool Process(ExecutionContext context)
	{
		bool flag = context.IsTopOfType(typeof(NumericValue3));
		if (flag)
		{
			NumericValue3 number = context.PeekDnh();
			context.Append(number.ToDouble());
		}
		else
		{
			bool flag2 = context.IsTopOfType(typeof(TextSegment2));
			if (flag2)
			{
				TextSegment2 segment = context.PeekAbei();
				try
				{
					NumericValue3 number = ValueParser2.Parse(segment.ToText());
					context.Append(number.ToDouble());
				}
				catch (System.FormatException)
				{
					// On a FormatException the segment is written to standard error, and 0 is
					// pushed with PushFloat instead of Append.
					System.Console.Error.WriteLine(StringDecoder2.GetString(1580235552) + segment);
					context.PushFloat(0);
				}
			}
			else
			{
				ProtocolMessage.SendError(context, new NameOnlyHandler());
			}
		}
		return true;
	}
}
