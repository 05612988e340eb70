/// <summary>
/// Wraps an AsymmetricSignatureFormatter and signs bytes through Transform. It also holds a
/// HashComputer and an algorithm name, which are only returned to callers.
/// </summary>
internal sealed class SignatureSigner : ITokenProtector, System.IDisposable
{
    private readonly System.Security.Cryptography.AsymmetricSignatureFormatter _formatter;
    private HashComputer _settings;
    private readonly string _algorithmName;

    public SignatureSigner(System.Security.Cryptography.AsymmetricSignatureFormatter formatter, HashComputer settings, string algorithmName)
    {
        _formatter = formatter;
        SetSettings(settings);
        _algorithmName = algorithmName;
    }

    public HashComputer GetSettings()
    {
        return _settings;
    }

    private void SetSettings(HashComputer settings)
    {
        _settings = settings;
    }

    public string GetAlgorithmName()
    {
        return _algorithmName;
    }

    /// <summary>
    /// CreateSignature treats data as an already computed hash. _settings plays no part in this
    /// step.
    /// </summary>
    public byte[] Transform(byte[] data)
    {
        return _formatter.CreateSignature(data);
    }

    /// <summary>
    /// Does nothing, so the formatter is not released here.
    /// </summary>
    public void Dispose()
    {
    }
}
