/// <summary>
/// Takes a byte array and returns a byte array.
/// </summary>
internal interface ITransformer3 {
    byte[] Transform(byte[] data);
}
