/// <summary>
/// Pair of keys used to transform byte data.
/// </summary>
internal sealed class CipherPair
{
	internal ModularNumber firstKey;
	internal ModularNumber secondKey;

	/// <summary> 
	/// Key pair constructor.
	/// </summary> 
	public CipherPair(byte[] n, byte[] e)
	{
		this.firstKey = new ModularNumber(n);
		this.secondKey = new ModularNumber(e);
	}

	/// <summary>
	/// Applies the key pair to the data.
	/// </summary>
	public byte[] Transform(byte[] toEncrypt)
	{
		// The input bytes are read as one number and raised with the second key modulo the first
		// key, so input that is not smaller than the modulus will not round-trip.
		ModularNumber rI = new ModularNumber(toEncrypt);
		ModularNumber rO = rI.Apply(this.secondKey, this.firstKey);
		byte[] ret = rO.GetBytes();

		// The intermediate numbers are destroyed once their bytes have been taken out; ret is
		// built before this, so it does not depend on them.
		rI.Destroy();
		rO.Destroy();

		return ret;
	}

	//**********************
	// public member methods
	//**********************

	/// <summary>
	/// Gets the first key.
	/// </summary>
	public ModularNumber FirstKey
	{
		get { return firstKey; }
	}

	/// <summary>
	/// Gets the second key.
	/// </summary>
	public ModularNumber SecondKey
	{
		get { return secondKey; }
	}

}
