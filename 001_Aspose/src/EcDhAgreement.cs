/// <summary>
/// Runs one side of a key exchange through Engine, with call order set by IsCompressed: either
/// GetBlob sends half of a new key pair and SetBlob derives the key from the reply, or SetBlob
/// stores the peer point and GetBlob replies and derives it.
/// </summary>
internal sealed class EcDhAgreement : Content
{
	protected readonly EciesCipherHandler Engine;

	protected CipherInput OwnKey;

	protected EncryptionKeyHolder PeerKey;

	protected Decoder SharedKey;

	public EcDhAgreement(EciesCipherHandler engine)
	{
		Engine = engine;
	}

	public byte[] GetBlob()
	{
		if (Engine.IsCompressed())
		{
			byte[] result = Engine.EncodePointAndKey(PeerKey, out SharedKey);
			PeerKey = null;
			return result;
		}
		OperandPair pair = Engine.CreateKeyPair();
		OwnKey = (CipherInput)pair.GetRight();
		return Engine.EncodePoint((EncryptionKeyHolder)pair.GetLeft());
	}

	public void SetBlob(byte[] blob)
	{
		if (Engine.IsCompressed())
		{
			PeerKey = Engine.DecodePoint(blob);
			return;
		}
		SharedKey = Engine.EncryptBlock(OwnKey, blob);
		OwnKey = null;
	}

	/// <summary>
	/// Hands the key out once; a second call returns null.
	/// </summary>
	public Decoder Encoder()
	{
		Decoder result = SharedKey;
		SharedKey = null;
		return result;
	}
}
