/// <summary>
/// Serializes any T to a string, optionally with settings, and creates typed readers.
/// </summary>
internal interface IGenericSerializer
{
  IResolver2<T> CreateReader<T>();

  string Serialize<T>(T p0);

  string Serialize<T>(T p0, SerializerSettings p1);
}
