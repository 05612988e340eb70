/// <summary>
/// Accepts every message; on release, binds the document (or the active document) to the stream,
/// unwraps the bounded stream and forwards within that binding.
/// </summary>
internal sealed class DocumentActionHandler : MessageDispatcher
{
	public override bool HandleMessage(ActionArgs args)
	{
		return true;
	}

	public override void HandleRelease(ActionArgs args)
	{
		using (Subscriptions.StreamBindings.BindStreamSource(args.GetDocument() ?? args.GetSession().GetApplication().ActiveDocument, args.GetStream()))
		{
			args.SetStream(((BoundedStream)args.GetStream()).GetInnerStream());
			Forward(args);
		}
	}
}
