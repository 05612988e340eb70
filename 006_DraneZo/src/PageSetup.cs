/*
 * A command whose Process sets the context to a fixed 792 by 1224 size through SetSize and then
 * returns true.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PageSetup : ItemCollection21
{
	/// <summary>
	/// Field initializers run in every constructor, so the serialization constructor also gets this
	/// size.
	/// </summary>
	internal readonly Size pageSize = new Size(792, 1224);

	public PageSetup()
	{
	}

	public PageSetup(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580409441);
	}

	public override bool Process(ExecutionContext context)
	{
		SetSize(context, pageSize);
		return true;
	}
}
