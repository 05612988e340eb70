/*
 * Extension methods that add a new mda to a TypeList and register WorkItemFactory as a transient
 * service.
 */
using System;

internal static class ServiceExtensions2
{
	public static TypeList AddDefaultEntry(this TypeList list)
	{
		list.Add(new mda());
		return list;
	}

	public static ServiceCollection GetService(this ServiceCollection services)
	{
		// Transient means every resolution calls the lambda and gets a new WorkItemFactory.
		return ServiceCollectionExtensions.AddTransient<WorkItemFactory>(services, (IServiceProvider provider) => new WorkItemFactory());
	}
}
