/// <summary>
/// Returns an object for a requested System.Type.
/// </summary>
internal interface IObjectResolver2
{
	object Resolve(System.Type type);
}
