/// <summary>
/// COM-visible object that writes text to a given TextWriter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Attribute2((IAttributeValue2)1)]
internal interface ITextDumper
{
	void Dump(System.IO.TextWriter textWriter);
}
