/*
 * Accepts every stream context. For each one, it appends the output stream to the caller-supplied
 * list, sets the document location to a URL built from the scope id, then dispatches.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class StreamCollector : NotifierBase
{
	private readonly List<Stream> streams;

	public StreamCollector(List<Stream> streams)
	{
		this.streams = streams;
	}

	public override bool Accept(StreamContext context)
	{
		return true;
	}

	public override void Process(StreamContext context)
	{
		streams.Add(context.GetOutput());
		context.GetContext().GetDocument().SetLocation(new Url(string.Format(StringDecoder2.GetString(1580262929), context.GetScope().GetId())));
		Dispatch(context);
	}
}
