/// <summary>
/// Hands out a typed value parser and serializes any value to a string, with or without
/// SerializerSettings.
/// </summary>
internal interface IJsonConverter
{
	IValueParser<T> GetParser<T>();
	string Serialize<T>(T value);
	string Serialize<T>(T value, SerializerSettings settings);
}
