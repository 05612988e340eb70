/// <summary>
/// Declares a sink that accepts strings through Write.
/// </summary>
internal interface IStringSink
{
    void Write(string p0);
}
