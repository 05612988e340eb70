/*
 * Serializes section settings to a text writer and returns a result.
 */
#pragma warning disable 1591
internal interface IWriterHandler
{
	SerializationResult Serialize(ISectionSettings settings, System.IO.TextWriter writer);
}
