/// <summary>
/// Configures EncodedChunk's default algorithm with the given parameter, iterations, length and
/// salt. It then initialises a DigestEngine with those settings and returns outputLength bytes
/// produced from input.
/// </summary>
internal sealed class KeyDerivationHelper
{
    public static byte[] DeriveKeyMaterial(byte[] input, int outputLength, int parameter, int iterations, int length, byte[] salt)
    {
        EncodedChunk.EncoderSettings settings = new EncodedChunk.EncoderSettings(EncodedChunk.DefaultAlgorithm);
        settings.SetParameter(parameter);
        settings.SetIterations(iterations);
        settings.SetLength(length);
        settings.SetSalt(salt);
        DigestEngine engine = new DigestEngine();
        engine.Init(settings.CreateParameters());
        byte[] output = new byte[outputLength];
        engine.Process(input, output);
        return output;
    }
}
