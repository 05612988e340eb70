/*
 * Produces a fresh key and IV pair. SetScope must run first, because it stores the scope's random
 * source and owning cipher suite. Scope then sizes both buffers from that suite and fills them
 * through the suite's key generator.
 */
using Aspose.Cells;
internal sealed class CipherPairFactory : IScopeHolder
{
	private RandomSource3 random;

	private CipherSuite parameters;

	public CipherPairFactory()
	{
	}

	public void SetScope(RecordBase3 scope)
	{
		random = scope.GetRandom();
		parameters = ((OwnedRecord)scope).GetOwner();
	}

	public OperandPair Scope()
	{
		byte[] array = new byte[parameters.GetKeySize()];
		byte[] array2 = new byte[parameters.GetIvSize()];
		parameters.GetKeyGenerator().Generate(array, array2, random);
		CipherKey key = new CipherKey(parameters, array);
		CipherIv iv = new CipherIv(parameters, array2);
		return new OperandPair(key, iv);
	}
}
