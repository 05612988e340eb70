/*
 * Processing peeks the ConformanceLevelBase on the context, pushes its GetValue result and returns
 * true; the default constructor limits allowedTypes to that one type.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
sealed class PexSurrogate : RecordFactory
{
	private bool initialized = false;

	public PexSurrogate()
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
	public PexSurrogate(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581232627);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[] { typeof(ConformanceLevelBase) };
	}

	public override bool Process(ExecutionContext context)
	{
		ConformanceLevelBase level = context.PeekPex();
		context.Push(level.GetValue());
		return true;
	}
}
