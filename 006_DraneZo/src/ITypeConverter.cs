/// <summary>
/// Checks whether it can convert a type, converts cursor data to a type, and assigns values through
/// a path handler.
/// </summary>
internal interface ITypeConverter

{
	bool CanConvert(System.Type type);

	object Convert(IDataCursor cursor, System.Type type);

	void Assign(IPathHandler handler, object value, System.Type type);

}
