/// <summary>
/// Tests a string key and stores an object value under it.
/// </summary>
internal interface IScriptStore
{
	bool Contains(string p0);

	void SetValue(string p0, object p1);
}
