/// <summary>
/// Visit receives an ITextOutput and returns nothing.
/// </summary>
internal interface Visitor
{
	void Visit(ITextOutput p0);
}
