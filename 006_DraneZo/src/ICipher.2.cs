/// <summary>
/// Disposable processor of byte arrays that also reports a header and an algorithm name.
/// </summary>
internal interface ICipher : System.IDisposable { byte[] Process(byte[] data); vhd GetHeader(); string GetAlgorithmName(); }
