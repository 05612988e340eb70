/*
 * Accepts every message; on release it stores the argument's stream in the caller-supplied list,
 * adds a link built from the target's name to the document, then forwards the arguments.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class StreamCollector : MessageDispatcher
{
	private readonly List<Stream> streams;

	public StreamCollector(List<Stream> streams)
	{
		this.streams = streams;
	}

	public override bool HandleMessage(ActionArgs args)
	{
		return true;
	}

	public override void HandleRelease(ActionArgs args)
	{
		this.streams.Add(args.GetStream());
		args.GetDocument().GetLinks().Add(new Hyperlink2(string.Format(StringTable5.Lookup(-845071626), args.GetTarget().GetName())));
		this.Forward(args);
	}
}
