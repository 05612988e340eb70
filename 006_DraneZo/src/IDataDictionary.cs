/// <summary>
/// Maps integer codes to names, renderers and values, and can write itself to a stream. GetCode
/// turns a character into a code, Add records a name under a code and returns an int, and
/// IsModified reports whether anything has changed.
/// </summary>
internal interface IDataDictionary
{
	int GetCode(char ch);

	void WriteTo(System.IO.Stream stream, bool useOwnerPassword);

	/// <summary>
	/// Overload of WriteTo with one more bool than the two-argument form.
	/// </summary>
	void WriteTo(System.IO.Stream stream, bool useOwnerPassword, bool useAes);

	System.Collections.Generic.IDictionary<int, IPathRenderer> GetRenderers();

	System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, string>> GetNames();

	bool IsModified();

	System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, object>> GetValues();

	int Add(int code, string name);
}
