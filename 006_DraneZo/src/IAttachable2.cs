/// <summary>
/// Pair of methods that attach to and detach from an AttachmentTarget.
/// </summary>
internal interface IAttachable2
{
	void Attach(AttachmentTarget target);

	void Detach(AttachmentTarget target);
}
