/// <summary>
/// Appends, prepends, replaces or removes formatters, and describes a span given by start and
/// length.
/// </summary>
internal interface IPathEditor
{
	void Append(IFormatter3 formatter);

	void Prepend(IFormatter3 formatter);

	void Replace(IFormatter3 formatter);

	void Remove(IFormatter3 formatter);

	string Describe(int start, int length);
}
