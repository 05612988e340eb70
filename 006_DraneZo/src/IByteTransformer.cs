/// <summary>
/// Turns a byte block into either a codec stream or a transformed byte array.
/// </summary>
internal interface IByteTransformer
{
CodecStream CreateCodec(byte[] dataBlock);
byte[] Transform(byte[] encryptedBlock);
} // END interface
