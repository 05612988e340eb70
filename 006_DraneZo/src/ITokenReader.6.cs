/// <summary>
/// TryRead takes an xxa and an int by ref and returns a bool.
/// </summary>
internal interface ITokenReader
{
    bool TryRead(xxa arg0, ref int arg1);
}
