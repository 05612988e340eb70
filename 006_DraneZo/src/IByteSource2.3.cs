/// <summary>
/// Minimal contract for anything that can hand back its bytes.
/// </summary>
internal interface IByteSource2
{
    byte[] GetBytes();
}
