/// <summary>
/// Array object that copies a single keyed transform entry from another array object and renders
/// itself through a lookup chain.
/// </summary>
internal class TransformHolder : ArrayObject
{
	/// <summary>
	/// Copies the entry only when the source is an ArrayObject and reports having the key;
	/// otherwise nothing changes.
	/// </summary>
	internal void Apply(ScriptValue2 G0)
	{
		ArrayObject source = G0 as ArrayObject;
		if (source != null && source.__ncf08ab43de7e412ee79116da(StringDecoder2.GetString(1579483761)))
		{
			ScriptValue2 transform = source.dpxl(StringDecoder2.GetString(1579483761));
			fkns(StringDecoder2.GetString(1579483761), transform);
		}
	}

	public override string ToString()
	{
		// Runs the same lookup chain twice, once to test the result for null and once to convert
		// it to text.
		string result = ((fkmm().fiuc().dasf().gmap().bbzs()
			.euse(this, MfnArrayExtensions.chwy)
			.__ndfbeef559bddcc1ea6dd1dad() == null) ? null : fkmm().fiuc().dasf().gmap().bbzs()
			.euse(this, MfnArrayExtensions.chwy)
			.__ndfbeef559bddcc1ea6dd1dad()
			.ToString());
		// A null lookup result gives an empty string, never null.
		if (result != null)
		{
			return result;
		}
		return string.Empty;
	}
}
