/// <summary>
/// SetScope must run first, since Scope reads the random source and format table it stores. Scope
/// draws three random arrays of the core's KeySize: two form a pair whose left half feeds the hash
/// tree, the third initializes the core, and both returned objects share one CipherStream2.
/// </summary>
internal sealed class StreamCipherFactory : IScopeHolder
{
	private RandomSource3 random;

	private ExtendedFormatTable formatTable;

	public void SetScope(RecordBase3 scope)
	{
		random = scope.GetRandomSource();
		formatTable = ((ContainerAdapter)(object)scope).GetFormatTable();
	}

	public OperandPair Scope()
	{
		CipherCore obj = formatTable.GetCipherInfo().CreateCore();
		byte[] array = GetRandomBytes(obj.KeySize);
		byte[] array2 = GetRandomBytes(obj.KeySize);
		ByteArrayPair2 obj2 = new ByteArrayPair2(array, array2);
		byte[] array3 = GetRandomBytes(obj.KeySize);
		obj.Initialize(array3);
		CipherStream2 obj3 = new CipherStream2(array3, new HashTreeBuilder(obj, obj2.GetLeftBytes(), array3).Result);
		return new OperandPair(new SignatureKey(formatTable, obj3), new WriteStream(formatTable, obj2, obj3));
	}

	private byte[] GetRandomBytes(int length)
	{
		return RandomSource3.NextBytes(random, length);
	}
}
