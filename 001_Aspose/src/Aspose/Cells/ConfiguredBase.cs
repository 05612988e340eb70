/*
 * Abstract FlagOperand that keeps the KeyParameters3 given at construction and returns it
 * unchanged from GetSettings.
 */
namespace Aspose.Cells;

internal abstract class ConfiguredBase : FlagOperand
{
	private readonly KeyParameters3 settings;

	internal ConfiguredBase(bool flag, KeyParameters3 settings)
		: base(flag)
	{
		this.settings = settings;
	}

	public KeyParameters3 GetSettings()
	{
		return settings;
	}
}
