/// <summary>
/// Wraps the ValueBinding passed to SetScope, which must be called before Scope. Scope draws 16
/// random bytes and a preset-depth block, builds a CipherEntry from the binding's preset and
/// algorithm, and pairs it with entry.bylv().
/// </summary>
internal sealed class EncryptedKeyDecryptor : IScopeHolder
{
	private ValueBinding binding;

	public EncryptedKeyDecryptor()
	{
	}

	public void SetScope(RecordBase3 scope)
	{
		binding = (ValueBinding)(object)scope;
	}

	public OperandPair Scope()
	{
		RandomSource3 random = binding.bymx();
		byte[] array = RandomSource3.bdvo(random, 16);
		SourceTargetPair pair = binding.GetSource();
		FormatPreset preset = pair.GetSource();
		AlgorithmId algorithm = pair.GetTarget();
		byte[] array2 = RandomSource3.bdvo(random, preset.GetDepth());
		CipherEntry entry = MerkleTreeBuilder.CreateHashState(preset, algorithm, 0, array, array2);
		return new OperandPair(entry.bylv(), entry);
	}
}
