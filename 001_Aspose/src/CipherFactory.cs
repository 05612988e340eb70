/// <summary>
/// Produces key pairs from settings given to Initialize, which must run first, because Create reads
/// the cached parameters and random source and would hit a null reference otherwise. Create gets
/// two buffer sizes from the KeyParameters returned by parameters.baca().xss(), has vkw fill both
/// buffers using the random source, and wraps them as public and private payloads in an
/// OperandPair.
/// </summary>
internal sealed class CipherFactory
{
    private gad parameters;
    private int primaryLength;
    private int secondaryLength;
    private RandomSource3 random;

    public CipherFactory()
    {
    }

    private void Configure(RecordBase3 settings)
    {
        parameters = (gad)settings;
        random = settings.bymx();
        primaryLength = parameters.baca().xso();
        secondaryLength = parameters.baca().xsq();
    }

    private OperandPair GenerateKeyPair()
    {
        KeyParameters keyParameters = parameters.baca().xss();
        byte[] privateKey = new byte[keyParameters.vkw()];
        byte[] publicKey = new byte[keyParameters.vkx()];
        keyParameters.vkw(publicKey, privateKey, random);

        BinaryPayload4 publicPart = new BinaryPayload4(parameters.baca(), publicKey);
        BinaryPayload3 privatePart = new BinaryPayload3(parameters.baca(), privateKey);
        return new OperandPair(publicPart, privatePart);
    }

    public void Initialize(RecordBase3 settings)
    {
        Configure(settings);
    }

    public OperandPair Create()
    {
        return GenerateKeyPair();
    }
}
