/// <summary>
/// COM-visible enumerable string list with whole-text access, a long length, an int indexer, and
/// append and delete by value; the length type is wider than the index type.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Attribute2(IAttributeValue2.All)]
internal interface IStringList2 : System.Collections.Generic.IEnumerable<string>
{
	string GetText();
	long GetLength();
	string this[int index] { get; }
	void Append(string value);
	void Delete(string value);
}
