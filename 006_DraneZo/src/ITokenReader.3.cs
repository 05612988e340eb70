/// <summary>
/// Reads a token from a qey source and returns a bool; position is passed by ref, so the reader can
/// move it.
/// </summary>
internal interface ITokenReader
{
    bool ReadToken(qey source, ref int position);
}
