/*
 * Holds one long set at construction. ToString gives the bare number, while Describe builds an
 * invariant-culture string from a StringTable format and two StringTable pieces around it, and
 * WriteTo writes that Describe text as Encodings.Default bytes.
 */
using System.Globalization;
using GalnoRas.Metadata;
using GalnoRas.Metadata.Common;

internal sealed class LongMetadataValue : ComparableBase
{
	private long storedValue;

	public LongMetadataValue(long value)
	{
		SetStoredValue(value);
	}

	public long GetStoredValue()
	{
		return storedValue;
	}

	private void SetStoredValue(long value)
	{
		storedValue = value;
	}

	public string Describe()
	{
		return string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510289506), StringTable.GetTagName(-510298893), GetStoredValue(), StringTable.GetTagName(-510298901));
	}

	public void WriteTo(System.IO.Stream stream)
	{
		byte[] bytes = Encodings.Default.GetBytes(Describe());
		stream.Write(bytes, 0, bytes.Length);
	}

	public override string ToString()
	{
		// Unlike Describe, this formats with the current culture.
		return GetStoredValue().ToString();
	}
}
