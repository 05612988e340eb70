/// <summary>
/// Abstract node base that says whether it is an array or a dictionary and reads children, and
/// booleans with a default, by key. Children can also be read through an unsigned index, and the
/// unsigned length can be read and set, alongside a raw object value.
/// </summary>
internal abstract class IPdfObject
{
	public abstract bool ContainsKey(string key);
	public abstract IPdfObject GetChild(string key);
	public abstract bool GetBoolean(string key, bool defaultValue);
	public abstract bool IsArray();
	public abstract bool IsDictionary();
	public abstract uint GetLength();
	public abstract void SetLength(uint length);
	public abstract IPdfObject this[uint index] { get; }
	public abstract object GetValue();
}
