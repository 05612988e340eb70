/*
 * Page item that, when processed, sets the context size to a fixed 612 by 792 and always returns
 * true.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PageSettings : ItemCollection21
{
	internal readonly Size PageSize = new Size(612, 792);

	public PageSettings()
	{
	}

	/// <summary>
	/// Ignores the serialized data, but the PageSize initializer still runs, so the size is
	/// unchanged.
	/// </summary>
	public PageSettings(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580226031);
	}

	public override bool Process(ExecutionContext context)
	{
		SetSize(context, PageSize);
		return true;
	}
}
