/// <summary>
/// Immutable record of a key name, value text, prefix and required flag. The constructor passes
/// each of the three strings, with its own label, to StreamCopier.beqm before storing anything; the
/// flag is not checked.
/// </summary>
internal sealed class ResourceKey3
{
	private readonly string keyName;

	private readonly string valueText;

	private readonly string prefix;

	private readonly bool required;

	public ResourceKey3(string name, string value, string keyPrefix, bool isRequired)
	{
		StreamCopier.beqm(name, StringTable5.Lookup(-844728622));
		StreamCopier.beqm(value, StringTable5.Lookup(-844747364));
		StreamCopier.beqm(keyPrefix, StringTable5.Lookup(-845013281));
		keyName = name;
		prefix = keyPrefix;
		valueText = value;
		required = isRequired;
	}

	public string GetKeyName()
	{
		return keyName;
	}

	public string GetValueText()
	{
		return valueText;
	}

	public string GetPrefix()
	{
		return prefix;
	}

	public bool IsRequired()
	{
		return required;
	}
}
