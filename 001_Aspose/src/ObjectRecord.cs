/// <summary>
/// Keeps the given cipher suite on a RecordBase3 built with 256, and returns it unchanged.
/// </summary>
internal sealed class ObjectRecord : RecordBase3
{
	private readonly CipherSuite cipherSuite;

	public ObjectRecord(RandomSource3 random, CipherSuite suite) : base(random, 256)
	{
		cipherSuite = suite;
	}

	public CipherSuite GetParentRecord()
	{
		return cipherSuite;
	}
}
