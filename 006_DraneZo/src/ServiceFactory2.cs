/*
 * Factory that returns a new object on each call: a location proxy, a navigator stub, a console
 * forwarding to the given service provider, or a window element. GetCustomizer returns null.
 */
using System;

internal sealed class ServiceFactory2 : BuilderBase, IPathBuilder3, IRecordProvider, IBuildable
{
	public LocationProxy CreateReader(BrowserWindow2 version)
	{
		return new LocationProxy(version);
	}

	public IDebugContext GetCustomizer(IWindowHost2 evalutor)
	{
		return null;
	}

	public Navigator2 CreateBuilder(IWindowHost2 evalutor)
	{
		return new NavigatorStub();
	}

	public IConsole CreateMapper(IServiceProvider serviceProvider)
	{
		return new LogForwarder(serviceProvider);
	}

	public IWindowHost2 CreateWindowHost(DocumentSession2 fileManager)
	{
		return new WindowElement(fileManager);
	}
}
