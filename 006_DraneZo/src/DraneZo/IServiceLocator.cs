/*
 * Exposes logger, config, cache, metrics and scheduler services plus a readiness flag.
 */
namespace DraneZo
{
    internal interface IServiceLocator
    {
        NodeKind3 GetLogger();
        MemberKinds GetConfig();
        Node2 GetCache();
        bool IsReady();
        Node3 GetMetrics();
        VisitorHost GetScheduler();
    }
}
