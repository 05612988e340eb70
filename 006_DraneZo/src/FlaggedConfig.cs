/// <summary>
/// A ConfigBase carrying one boolean flag. The constructor that takes only the flag passes a new
/// ConfigKey to the base and records this for IsDefaultConstructed.
/// </summary>
internal sealed class FlaggedConfig : ConfigBase
{
	private readonly bool flagValue;

	private readonly bool defaultConstructed;

	internal FlaggedConfig(ConfigBase.ConfigKey key, bool flag) : base(key)
	{
		flagValue = flag;
	}

	internal FlaggedConfig(bool flag)
		: this(new ConfigBase.ConfigKey(), flag)
	{
		defaultConstructed = true;
	}

	internal bool GetFlagValue()
	{
		return flagValue;
	}

	internal bool IsDefaultConstructed()
	{
		return defaultConstructed;
	}
}
