/// <summary>
/// Produces 16- or 24-byte keys. ValidateState rounds the bit strength up to bytes, maps 0 and 21
/// to 24 and 14 to 16, and rejects any other size. GenerateKey redraws random bytes, passes them
/// through bcwd, and repeats until they contain no weak key and have distinct parts.
/// </summary>
internal sealed class RecordBaseVariant : KeyGenerator2
{
	public RecordBaseVariant()
	{
	}

	internal RecordBaseVariant(int strength)
		: base(strength)
	{
	}

	protected override void ValidateState(RecordBase3 parameters)
	{
		bvyj = parameters.bymx();
		bvyk = (parameters.bymy() + 7) / 8;
		if (bvyk == 0 || bvyk == 21)
		{
			bvyk = 24;
		}
		else if (bvyk == 14)
		{
			bvyk = 16;
		}
		else if (bvyk != 24 && bvyk != 16)
		{
			throw new System.ArgumentException(StringTable.xjd(-301797324) + 192.ToString() + StringTable.xjd(-301797358) + 128.ToString() + StringTable.xjd(-301797361));
		}
	}

	protected override byte[] GenerateKey()
	{
		byte[] key = new byte[bvyk];
		do
		{
			bvyj.NextBytes(key);
			KeyParameterBase.bcwd(key);
		}
		while (TripleDesKeyParameter.ContainsWeakKey(key) || !TripleDesKeyParameter.HasDistinctKeyParts(key, 0));
		return key;
	}
}
