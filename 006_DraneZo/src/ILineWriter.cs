/// <summary>
/// Sink that takes one string per Write call and returns nothing.
/// </summary>
interface ILineWriter
{
    void Write(string p0);
}
