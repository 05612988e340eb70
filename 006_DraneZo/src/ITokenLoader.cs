/// <summary>
/// Loads image properties from bytes, optionally with a name. Each form reports through a bool and
/// must assign its out parameter.
/// </summary>
internal interface ITokenLoader
{
    bool Load(byte[] data, out IImageProperties properties);
    bool Load(byte[] data, string name, out IImageProperties properties);
    bool TryLoad(byte[] data, out IImageProperties properties);
}
