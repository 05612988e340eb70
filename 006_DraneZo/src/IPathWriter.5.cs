/// <summary>
/// Receives jp paths through a single Append method.
/// </summary>
internal interface IPathWriter
{
	void Append(jp path);
}
