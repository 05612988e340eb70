/// <summary>
/// Contract whose single Paint method takes a SettingsDictionary and an IFileCollector.
/// </summary>
internal interface IDrawable
{
	void Paint(SettingsDictionary p0, IFileCollector p1);
}
