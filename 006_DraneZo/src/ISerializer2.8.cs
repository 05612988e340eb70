/// <summary>
/// Serializes an object as a given System.Type through an IQueryHandler.
/// </summary>
internal interface ISerializer2
{
	void Serialize(IQueryHandler handler, object value, System.Type type);
}
