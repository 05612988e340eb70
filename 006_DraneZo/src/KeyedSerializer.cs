using System.Runtime.Serialization;
using System;

[Serializable]
internal sealed class KeyedSerializer : FontSubsetter4
{
	private StringLiteral key;

	private bool initialized;

	public KeyedSerializer()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public KeyedSerializer(SerializationInfo info, StreamingContext context)
	{
	}

	public KeyedSerializer(StringLiteral key)
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
		this.key = key;
	}

	private void InitializeAllowedTypes()
	{
		// Limits allowedTypes to StringLiteral alone.
		allowedTypes = new Type[1] { typeof(StringLiteral) };
	}

	public override string KindName()
	{
		return StringDecoder2.GetString(1581234008);
	}

	public override bool Process(ExecutionContext context)
	{
		// A key from the constructor is used once; without one, it is peeked from the context.
		bool missing = key == null;
		if (missing)
		{
			key = context.PeekIxt();
		}
		context.GetBindingTable().__nb661f3b6c9524abb00e305bc().__n0b01def7e054a049c1c2278f(key);
		// Clearing the key makes every later call peek a fresh key from the context.
		key = null;
		return true;
	}
}
