/// <summary>
/// PDF element that also has a location, a page and settable text.
/// </summary>
internal interface IPdfLink : IPdfElement
{
	jni GetLocation();

	FontNameParser GetPage();

	string GetText();

	void SetText(string text);
}
