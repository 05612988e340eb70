using System.Drawing;

internal interface IFontFactory
{
	/// <summary>
	/// Color is a struct, so it is passed by value and cannot be null.
	/// </summary>
	ISourceEnumerator GetFont(string name, Color color);
}
