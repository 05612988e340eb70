/*
 * Serializable component whose allowed-type list holds only NumericValue3. Processing peeks a
 * NumericValue3 from the context, pushes it as a float onto the current scope and returns true.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class KnownTypesSurrogate : ConfigurableComponent
{
	private bool initialized = false;

	public KnownTypesSurrogate()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public KnownTypesSurrogate(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581231690);
	}

	private void InitializeTypes()
	{
		allowedTypes = new Type[] { typeof(NumericValue3) };
	}

	public override bool Process(ExecutionContext context)
	{
		NumericValue3 value = context.PeekDnh();
		context.GetCurrentScope().Push(value.ToSingle());
		return true;
	}
}
