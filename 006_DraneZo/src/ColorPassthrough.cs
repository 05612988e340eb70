/// <summary>
/// Operation that pops the top entry as a ProtocolMessage, appends the result of its
/// __n69a4baad9ba032845032b660 call and reports success. The default constructor makes
/// ProtocolMessage the only allowed operand type; the serialization constructor leaves that list
/// unset.
/// </summary>
[System.Serializable]
internal sealed class ColorPassthrough : RecordFactory
{
	private bool initialized = false;
	public ColorPassthrough()
	{
		if (!initialized)
		{
			InitAllowedTypes();
			initialized = true;
		}
	}
	public ColorPassthrough(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581232207);
	}
	private void InitAllowedTypes()
	{
		allowedTypes = new System.Type[] {typeof(ProtocolMessage)};
	}
	public override bool Process(ExecutionContext context)
	{
		ProtocolMessage message = context.PopTyped();
		context.Append(message.__n69a4baad9ba032845032b660());
		return true;
	}
}
