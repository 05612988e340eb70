/// <summary>
/// Cipher variant that accepts only key sizes 16 or 18 and builds its decoder from a table and a
/// key loaded beforehand. One of LoadTable or LoadTableForRead, and one of LoadKey or
/// LoadKeyForRead, must run before CreateDecoder, which resolves sourceKey through sourceTable.
/// Initialize and Finish throw ShortCodeException, ReadFrom and WriteTo do nothing, and
/// IsStreamable reports false.
/// </summary>
internal sealed class FixedKeyCipher : CipherBase4
{
	protected IResolverFactory sourceTable;

	protected CertificateSource sourceKey;

	public FixedKeyCipher(int keySize)
		: base(ValidateKeySize(keySize))
	{
	}

	private static int ValidateKeySize(int keySize)
	{
		// Any other size, such as 17, throws ArgumentException before the base constructor runs.
		if (keySize == 16 || keySize == 18)
		{
			return keySize;
		}
		throw new System.ArgumentException(StringTable.xjd(-301648005), StringTable.xjd(-301648719));
	}

	public override void Initialize()
	{
		throw new ShortCodeException(80);
	}

	public override void LoadTable(ISourceAdapter adapter)
	{
		sourceTable = BinaryHelper3.bhlu(adapter);
	}

	public override void LoadKey(EncryptionOptions options)
	{
		sourceKey = options.bbxf(0).aatj(2);
	}

	public override short[] GetSignatureBytes()
	{
		return new short[2] { 66, 65 };
	}

	public override void Finish()
	{
		throw new ShortCodeException(10);
	}

	public override void LoadTableForRead(ISourceAdapter adapter)
	{
		sourceTable = BinaryHelper3.bhlu(adapter);
	}

	public override void ReadFrom(System.IO.Stream stream)
	{
	}

	public override void LoadKeyForRead(EncryptionOptions options)
	{
		sourceKey = options.bbxf(0).aatj(2);
	}

	public override void WriteTo(System.IO.Stream stream)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsStreamable()
	{
		return false;
	}

	public override Decoder CreateDecoder()
	{
		return sourceTable.Resolve(sourceKey);
	}
}
