/// <summary>
/// Builds an operand pair from a stored scope. SetScope must come first: it stores the scope, cast
/// to CipherContext2, and its random source. Scope sizes two byte arrays from the block parameters,
/// has them filled using that source, and wraps each.
/// </summary>
internal sealed class CipherSession : IScopeHolder
{
	private CipherContext2 context;

	private RandomSource3 random;

	public CipherSession()
	{
	}

	private void ApplyScope(RecordBase3 scope)
	{
		context = (CipherContext2)(object)scope;
		random = scope.bymx();
	}

	private OperandPair CreatePair()
	{
		BlockParams blockParams = context.aweo().bxor();
		byte[] array = new byte[blockParams.Size()];
		byte[] array2 = new byte[blockParams.Offset()];
		blockParams.tjf(array2, array, random);
		BinaryPayload2 k = new BinaryPayload2(context.aweo(), array2);
		KeyBlob2 l = new KeyBlob2(context.aweo(), array);
		return new OperandPair(k, l);
	}

	public void SetScope(RecordBase3 scope)
	{
		ApplyScope(scope);
	}

	public OperandPair Scope()
	{
		return CreatePair();
	}
}
