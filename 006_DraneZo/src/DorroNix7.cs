/*
 * Defines two operators that run against an ExecutionContext, each reporting success by returning
 * true. One resets the context's current scope. The other declares a single SerializableFlag
 * operand, reads it with PeekTmr, and turns logging on or off from its enabled state.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

/// <summary>
/// Operator that resets the current scope.
/// </summary>
[Serializable]
internal sealed class ResetActionSurrogate : ElementSet
{
	public override string GetKindName()
	{
		return StringDecoder2.DecodeString(1580223736);
	}
	public override bool Process(ExecutionContext context)
	{
		context.GetCurrentScope().Reset();
		return true;
	}
}

/// <summary>
/// Operator that sets logging from a flag operand.
/// </summary>
[Serializable]
internal sealed class TypeListSurrogate : LargeRuleSet
{
	private bool initialized = false;
	public TypeListSurrogate()
	{
		// initialized is always false on a new instance, so the parameterless constructor always
		// fills allowedTypes.
		bool needsInit = !initialized;
		if (needsInit)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}
	public TypeListSurrogate(SerializationInfo info, StreamingContext context)
	{
	}
	public override string GetKindName()
	{
		return StringDecoder2.DecodeString(1581231964);
	}
	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[]{typeof(SerializableFlag)};
	}
	public override bool Process(ExecutionContext context)
	{
		SerializableFlag flag = context.PeekTmr();
		context.SetIsLogging(flag.GetEnabled());
		return true;
	}
}
