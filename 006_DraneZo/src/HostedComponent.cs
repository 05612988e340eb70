internal abstract class HostedComponent
{
	private vck host;

	internal HostedComponent(vck host)
	{
		this.host = host;
	}

	internal vck GetHost()
	{
		return this.host;
	}

    /// <summary>
    /// Reports support by default, and subclasses override it to opt out.
    /// </summary>
    internal virtual bool IsSupported() => true;
}
