/// <summary>
/// Holds three names and a flag that never change after construction. The constructor checks each
/// string with BinaryHelpers.ThrowIfEmpty under its parameter name before storing any field.
/// </summary>
internal sealed class NamedStringOptions
{
	private readonly string primaryName;

	private readonly string secondaryName;

	private readonly string tertiaryName;

	private readonly bool enabled;

	public NamedStringOptions(string seName, string serialNumber, string expiryDateValue, bool licenseBool)
	{
		BinaryHelpers.ThrowIfEmpty(seName, "seName");
		BinaryHelpers.ThrowIfEmpty(serialNumber, "serialNumber");
		BinaryHelpers.ThrowIfEmpty(expiryDateValue, "expiryDateValue");
		// Parameter and field names differ: serialNumber becomes secondaryName, expiryDateValue
		// becomes tertiaryName, and licenseBool becomes enabled.
		primaryName = seName;
		tertiaryName = expiryDateValue;
		secondaryName = serialNumber;
		enabled = licenseBool;
	}

	public string GetPrimaryName()
	{
		return primaryName;
	}

	public string GetSecondaryName()
	{
		return secondaryName;
	}

	public string GetTertiaryName()
	{
		return tertiaryName;
	}

	public bool IsEnabled()
	{
		return enabled;
	}
}
