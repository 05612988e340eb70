/// <summary>
/// Derives key material from an input using a key-agreement object and a shared channel. Create
/// writes data into a channel from combiner.lmu(2) and builds the key agreement from the key pair's
/// two integers. Load reads FirstPrefix and then the input into the channel and takes Buffer(),
/// then repeats this with SecondPrefix. It passes both buffers and the input to DeriveSecret. The
/// returned KeyMaterial2 carries the input, parameters rebuilt from publicKey, the secret and the
/// first buffer. Because the channel is shared, the order of reads matters.
/// </summary>
internal sealed class EciesEncryptor : IBlockFactory {
	protected readonly BigIntegerPair publicKey;

	protected readonly ISecretDeriver keyAgreement;

	protected readonly IBufferedChannel macDigest;

	private static readonly byte[] SecondPrefix = TextCodec2.ncl(StringTable.xjd(-301143788));

	private static readonly byte[] FirstPrefix = TextCodec2.ncl(StringTable.xjd(-301305833));

	public EciesEncryptor(BigIntegerPair publicKey, ISecretDeriver keyAgreement, IBufferedChannel macDigest)
	{
		this.publicKey = publicKey;
		this.keyAgreement = keyAgreement;
		this.macDigest = macDigest;
	}

	public static EciesEncryptor Create(KeyCombiner combiner, BigIntegerPair keyPair, byte[] data)
	{
		IBufferedChannel channel = combiner.lmu(2);
		channel.Write(data, 0, data.Length);
		DomainParameters2 parameters = new DomainParameters2();
		parameters.bgcw(new Org.BouncyCastle.Math.BigInteger[2] { keyPair.GetFirst(), keyPair.GetSecond() });
		return new EciesEncryptor(keyPair, combiner.lmn(parameters), channel);
	}

	public KeyMaterial2 Load(byte[] input)
	{
		macDigest.Read(FirstPrefix, 0, FirstPrefix.Length);
		macDigest.Read(input, 0, input.Length);
		byte[] result = macDigest.Buffer();
		macDigest.Read(SecondPrefix, 0, SecondPrefix.Length);
		macDigest.Read(input, 0, input.Length);
		byte[] secondDigest = macDigest.Buffer();
		Org.BouncyCastle.Math.BigInteger secret = keyAgreement.DeriveSecret(result, input, secondDigest);
		DomainParameters2 parameters = new DomainParameters2();
		parameters.bgcw(new Org.BouncyCastle.Math.BigInteger[2] { publicKey.GetFirst(), publicKey.GetSecond() });
		return new KeyMaterial2(input, parameters, secret, result);
	}
}
