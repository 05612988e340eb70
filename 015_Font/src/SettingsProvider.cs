/*
 * Creates one qp at construction and returns that same object as the DiagnosticLog on every
 * GetSettings call.
 */
using Aspose.Font.Cff.PrivateDictData;

internal sealed class SettingsProvider : aso
{
	private qp settings;

	public SettingsProvider()
	{
		settings = new qp();
	}

	public DiagnosticLog GetSettings()
	{
		return settings;
	}
}
