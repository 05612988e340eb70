/// <summary>
/// A single Read method that takes an xdh and returns nothing.
/// </summary>
internal interface IReader
{
    void Read(
        global::xdh p0);
}
