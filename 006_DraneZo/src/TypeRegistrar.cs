/*
 * Configure fills a TypeList with the default value of each listed type, starts a chain of
 * collector and extension calls with that list, and only then hands the list to the base
 * configurator.
 */
using Aspose;
using System.Runtime.CompilerServices;
using System.Resources;
using System.Security;

internal sealed class TypeRegistrar : ServiceHub.HostConfigurator
{
    public override void Configure(TypeList a)
    {
        a.Add(default(NullVisitor));
        a.Add(default(NoOpSink2));
        a.Add(default(ServiceRegistrar));
        a.Add(default(ServiceRegistrar3));
        a.Add(default(ServiceRegistration3));
        a.Add(default(ServiceRegistrar5));
        a.Add(default(ServiceRegistrar8));
        a.Add(default(ServiceRegistrar9));
        a.Add(default(ServiceRegistrar7));
        a.Add(default(ServiceRegistrar6));
        a.Add(default(ServiceRegistrar4));
        a.Add(default(RegisteredKindTwelve));
        a.Add(default(ServiceRegistration2));
        a.Add(default(RegisteredKindFourteen));
        a.Add(default(NullObserver));
        a.Add(default(NullVisitor3));
        a.Add(default(ReadOnlyVisitor));
        a.Add(default(NullRenderer));
        a.Add(default(ServiceRegistrar2));
        // This chain runs after every Add above and before base.Configure.
        ServiceExtensions2.AddDefaultEntry(ProviderExtensions.AppendEmptyEntry(ServiceExtensions.AddDefaultItem(Collector.Collect(a))));
        base.Configure(a);
    }
}
