/// <summary>
/// Writes the item at an index to a stream and returns a bool.
/// </summary>
internal interface IStreamWriter2
{
    bool WriteStream(int index, System.IO.Stream stream);
}
