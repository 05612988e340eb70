/// <summary>
/// Reads a Stream into an rwi result.
/// </summary>
internal interface IStreamReader
{
  rwi ReadStream(System.IO.Stream stream);
}
