/// <summary>
/// Creates an object for a given System.Type.
/// </summary>
internal interface IValueFactory
{
	object CreateInstance(System.Type type);
}
