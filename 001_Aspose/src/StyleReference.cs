/*
 * Holds a LookupKey, either given directly or found for an object identifier in LookupKey.ByScope;
 * the base receives the source and 0.
 */
using System;

internal sealed class StyleReference : RecordBase3
{
	public StyleReference(RandomSource3 source, LookupKey key) : base(source, 0)
	{
		if (key == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301849366));
		}
		this.key = key;
	}

	public StyleReference(RandomSource3 source, ObjectIdentifier identifier) : base(source, 0)
	{
		if (identifier == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301849369));
		}
		// An identifier with no entry in ByScope is rejected with ArgumentException rather than
		// leaving the key unset.
		if (!LookupKey.ByScope.TryGetValue(identifier, out this.key))
		{
			throw new ArgumentException(StringTable.GetString(-301849380), StringTable.GetString(-301849557));
		}
	}

	public LookupKey GetStyle()
	{
		return this.key;
	}

	private readonly LookupKey key;
}
