/// <summary>
/// A settings entry whose key and serialized text use the same decoded string, and which always
/// reports antialiasing as on.
/// </summary>
internal sealed class LabeledToken : SettingsBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581196867);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsAntialias()
	{
		return true;
	}

	public override string ToString()
	{
		return Serialize(StringDecoder2.GetString(1581196867));
	}
}
