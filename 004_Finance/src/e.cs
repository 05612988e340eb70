/// <summary>
/// Declares three interfaces and one delegate: a block transform that takes a random number
/// generator, a keyed value provider, a stream source, and a string-and-stream handler.
/// </summary>
internal interface IBlockTransform
{
    int GetBlockSize();
    int GetOutputSize();
    int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, System.Security.Cryptography.RandomNumberGenerator random);
}

internal interface IValueProvider
{
    object GetValue(string key);
    string GetKey();
}

internal interface IStreamSource
{
    System.IO.Stream OpenStream();
}

internal delegate void SaveStreamHandler(string str, System.IO.Stream stream);
