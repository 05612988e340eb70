/*
 * Handles only messages whose source is a SourceHolder, writing a two-part text header to the
 * args' stream before passing them on.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class TextReportWriter : MessageDispatcher
{
	public override bool HandleMessage(ActionArgs args)
	{
		return args.gfnr() is SourceHolder;
	}

	public override void HandleRelease(ActionArgs args)
	{
		// The writer is flushed but not disposed, so the text reaches the stream while the stream
		// stays open for the handlers that run after Forward.
		StreamWriter streamWriter = new StreamWriter(args.gfnx());
		streamWriter.WriteLine(StringTable5.Lookup(-845071722));
		streamWriter.Write(StringTable5.Lookup(-845071698), (object)args.gfnt().bqqb().aoqp());
		streamWriter.Flush();
		Forward(args);
	}
}
