/// <summary>
/// Serializes using document settings into a TextWriter and returns a SerializationResult.
/// </summary>
internal interface ISerializer2
{
	SerializationResult Serialize(IDocumentSettings2 settings, System.IO.TextWriter writer);
}
