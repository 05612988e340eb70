/// <summary>
/// Maps one byte array to another through a single Transform call.
/// </summary>
internal interface IByteTransform3 {
    byte[] Transform(byte[] data);
}
