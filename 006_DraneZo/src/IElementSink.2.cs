/// <summary>
/// Contract with two handlers, one for an arm element and one for any IVisitable.
/// </summary>
internal interface IElementSink
{
	void HandleArm(arm element);

	void HandleZfo(IVisitable element);
}
