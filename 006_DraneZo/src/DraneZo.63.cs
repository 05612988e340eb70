/// <summary>
/// Assigns a default shared factory once at type setup, and pairs a configuration source with a
/// host context.
/// </summary>
internal sealed class SharedFactoryHost : ComponentBase
{
	static SharedFactoryHost()
	{
		// The static constructor runs once, before the type is first used.
		sharedFactory = new DefaultFactory();
	}
}

internal sealed class SettingsBinding : ContextualBase
{
	public SettingsBinding(HostContext hostContext, ConfigurationSource configurationSource) : base(hostContext)
	{
		// The base constructor takes the host context, so only the configuration source is stored
		// here.
		this.configurationSource = configurationSource;
	}
}
