/*
 * Fetches a provider's component by the ComponentService type and casts it to that type.
 */
#nullable disable

internal sealed class ServiceLocator6
{
	public static ComponentService ResolveService(ServiceProvider provider)
	{
		ComponentService service = (ComponentService)provider.GetComponent(typeof(ComponentService));
		return service;
	}
}
