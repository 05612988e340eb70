/// <summary>
/// Holds an integer id and key, value and extra strings in mutable fields set by the constructor.
/// </summary>
internal sealed class KeyValueRecord
{
	internal KeyValueRecord(int id, string key, string value, string extra)
	{
		this.Id = id;
		this.Key = key;
		this.Value = value;
		this.Extra = extra;
	}

	internal string Key;

	internal string Value;

	internal string Extra;

	internal int Id;
}
