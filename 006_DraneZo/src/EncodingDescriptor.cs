/// <summary>
/// Holds an encoding type, a base encoding, and a differences array, each stored as given.
/// </summary>
internal sealed class EncodingDescriptor
{
	private string encodingType;

	private string baseEncoding;

	private ValuePair2[] differences;

	public string EncodingType
	{
		get
		{
			return encodingType;
		}
		set
		{
			encodingType = value;
		}
	}

	public string BaseEncoding
	{
		get
		{
			return baseEncoding;
		}
		set
		{
			baseEncoding = value;
		}
	}

	public ValuePair2[] Differences
	{
		get
		{
			return differences;
		}
		set
		{
			differences = value;
		}
	}
}
