/// <summary>
/// Takes a byte array and returns a transformed byte array.
/// </summary>
internal interface IBytesTransformer { byte[] TransformBytes(byte[] data); }
