/// <summary>
/// Maps names to paths through Register, Unregister, Resolve and Clear, and reports a long position
/// along with a lookup of a name by position.
/// </summary>
internal interface IFileStore2
{
	long GetPosition();

	string GetName(long position);

	string Resolve(string name);

	void Register(string name, string path);

	void Unregister(string name);

	void Clear();
}
