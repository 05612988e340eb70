/// <summary>
/// Holds an EncodedBundle and an optional ICryptoPair. Open returns the bundle's KeyPart, and
/// Decrypt returns the pair's DecryptBlock result, or the input unchanged when there is no pair or
/// it yields null.
/// </summary>
internal sealed class TransformedSource
{
	private readonly EncodedBundle bundle;
	private readonly ICryptoPair cryptoPair;

    public TransformedSource(EncodedBundle source)
        : this(source, (ICryptoPair) null)
	{
	}
    
    public TransformedSource(EncodedBundle source, ICryptoPair pair)
	{
		bundle = source;
		cryptoPair = pair;
	}
	
    public FunctionWrapper Open()
	{
		return bundle.KeyPart();
	}
	
    private byte[] Decrypt(byte[] data)
    {
        return cryptoPair?.DecryptBlock(data) ?? data;
	}
}
