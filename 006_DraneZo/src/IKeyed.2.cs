/// <summary>
/// Byte source that also reports a string key.
/// </summary>
internal interface IKeyed : IByteSource
{
    string GetKey();
}
