/*
 * Command that reads a SerializableFlag from the context and copies its enabled state into the
 * context, always returning true. The parameterless constructor limits allowedTypes to
 * SerializableFlag.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SerializedTypeList : ItemProvider5
{
	private bool initialized;

	public SerializedTypeList()
	{
		if (!initialized)
		{
			Initialize();
			initialized = true;
		}
	}

	/// <summary>
	/// Skips Initialize, so allowedTypes is not set here.
	/// </summary>
	public SerializedTypeList(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581232013);
	}

	private void Initialize()
	{
		allowedTypes = new Type[1] { typeof(SerializableFlag) };
	}

	public override bool Process(ExecutionContext context)
	{
		SerializableFlag flag = context.PeekTmr();
		context.SetIsEnabled(flag.GetEnabled());
		return true;
	}
}
