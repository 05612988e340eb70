/*
 * Holds a settable name string and overrides a byte-returning base member so that it always
 * returns 4.
 */
using Aspose.Diagram;

internal sealed class NamedItem : FileHeader3
{
	private string name;
	public NamedItem()
	{
	}
	public string Name()
	{
		return name;
	}
	public void Name(string value)
	{
		name = value;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override byte __n73ecadbeecc9f8d092c2ae6f()
	{
	    return 4;
	}
}
