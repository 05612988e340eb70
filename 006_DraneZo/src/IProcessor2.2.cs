/// <summary>
/// Contract that processes an Element2 against a BindTarget.
/// </summary>
internal interface IProcessor2
{
	void Process(Element2 element, BindTarget target);
}
