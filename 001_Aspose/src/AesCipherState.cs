/// <summary>
/// Holds fixed cipher parameters: a ByteBuffer9 key, an int given as modulus and stored as block
/// size, a byte array, and an encrypting flag that defaults to false.
/// </summary>
internal sealed class AesCipherState : CipherParameters
   {
   	private readonly ByteBuffer9 cipherKey;

   	private readonly int blockSize;

   	private readonly byte[] iv;

   	private readonly bool encrypting;

   	public AesCipherState(ByteBuffer9 v, int modulus, byte[] parameter)
   		: this(v, modulus, parameter, false)
   	{
   	}

   	public AesCipherState(ByteBuffer9 v, int modulus, byte[] parameter, bool is_ec)
   	{
   		cipherKey = v;
   		blockSize = modulus;
   		// The array passes through ArrayCopier.Clone here and again in GetIv, so the field is
   		// never returned directly.
   		iv = ArrayCopier.Clone(parameter);
   		encrypting = is_ec;
   	}

   	public ByteBuffer9 GetCipherKey()
   	{
   		return cipherKey;
   	}

   	public int GetBlockSize()
   	{
   		return blockSize;
   	}

   	public bool IsEncrypting()
   	{
   		return encrypting;
   	}

   	public byte[] GetIv()
   	{
   		return ArrayCopier.Clone(iv);
   	}
   }
