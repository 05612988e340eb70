/// <summary>
/// Extends IStreamSource2 with one call that returns the content as a byte array.
/// </summary>
internal interface IBinaryContent : IStreamSource2 {
    byte[] GetBytes();
}
