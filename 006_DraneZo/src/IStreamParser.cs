/// <summary>
/// Reads a stream and returns the parsed jnz result.
/// </summary>
internal interface IStreamParser
{
	jnz Read(global::System.IO.Stream fileStream);
}
