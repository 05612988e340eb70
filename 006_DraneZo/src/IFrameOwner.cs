/// <summary>
/// Declares get/set pairs for frame, parent, lock state and owner, a content getter, and a Clone
/// that returns an IFrameOwner.
/// </summary>
internal interface IFrameOwner : IPageBoxes
{
	hyn GetFrame();

	void SetFrame(hyn frame);

	yzn GetContent();

	zoo GetParent();

	void SetParent(zoo parent);

	bool IsLocked();

	void SetLocked(bool locked);

	hoi GetOwner();

	void SetOwner(hoi owner);

	IFrameOwner Clone();
}
