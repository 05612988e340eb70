/// <summary>
/// Text value with value equality; instances can be shared because Clone hands back the same
/// object.
/// </summary>
internal sealed class LabelValue2: GlyphInfo
{
	/// <summary>
	/// ctor
	/// </summary>
	public LabelValue2(string val)
	{
		text = val;
	}
	/// <summary>
	/// Store the text value
	/// </summary>
	private string text;
	/// <summary>
	/// Get the text value
	/// </summary>
	public string GetText()
	{
		return text;
	}
	/// <summary>
	/// Set the text value
	/// </summary>
	public void SetText(string val)
	{
		text = val;
	}
	/// <summary>
	/// Empty instance
	/// </summary>
	private static readonly LabelValue2 emptyInstance;
	/// <summary>
	/// static ctor
	/// </summary>
	static LabelValue2()
	{
		emptyInstance = new LabelValue2(StringDecoder2.GetString(1580668227));
	}
	public static LabelValue2 GetEmptyInstance() { return emptyInstance; }
	/// <summary>
	/// Get the string representation
	/// </summary>
	public override string ToString()
	{
		return text;
	}
	/// <summary>
	/// Get the Equality semantics
	/// </summary>
	public override bool Equals(object other)
	{
		LabelValue2 iv;

		iv = other as LabelValue2;
		if ((iv != null))
		{
			// Ordinal string comparison; two null texts compare equal.
			return text == iv.text;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Get the Hashcode value
	/// </summary>
	/// <returns>int. Hashcode</returns>
	public override int GetHashCode()
	{
		// A null text hashes to zero, consistent with Equals accepting null.
		return text == null ? 0 : text.GetHashCode();
	}

	/// <summary>
	/// Clone Method
	/// </summary>
	/// <returns>The same instance</returns>
	public override LabelValue2 Clone()
	{
		return this;
	}

}
