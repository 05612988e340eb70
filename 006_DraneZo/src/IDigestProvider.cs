/// <summary>
/// Disposable hash computation over byte arrays that also reports its algorithm and name.
/// </summary>
internal interface IDigestProvider : System.IDisposable {
    byte[] ComputeHash(byte[] data);
    ork GetAlgorithm();
    string GetAlgorithmName();
}
