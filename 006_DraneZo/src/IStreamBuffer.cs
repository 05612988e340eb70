/// <summary>
/// Memory stream paired with a list of int offsets and a settable compressed flag.
/// </summary>
internal interface IStreamBuffer {
System.IO.MemoryStream GetStream();
System.Collections.Generic.List<int> GetOffsets();
bool IsCompressed();
void SetCompressed(bool p0);
}
