/// <summary>
/// Loads content from a Stream for an int index, returning a bool.
/// </summary>
internal interface IStreamLoader
{
    bool Load(int index, System.IO.Stream stream);
}
