/// <summary>
/// Handle returns nothing, so implementers can report a failure only by throwing.
/// </summary>
internal interface IElementHandler2
{
	void Handle(zhy element);
}
