/*
 * Stores a ServiceItem at construction. Each time subtasks are created, it adds that item to the
 * ServiceSource services of the owner's TaskHost context before the base creates them.
 */
using System.Collections.Generic;

internal sealed partial class ServiceRegistration : ContextBehavior
{
    internal ServiceRegistration(NodeListBase owner, ServiceItem instance) : base(owner)
    {
        this.ServiceInstance = instance;
    }

    internal override IEnumerable<Subtask> CreateSubtasks(NodeFilter filter, NodeListBase nodes)
    {
        ((TaskHost)this.GetOwner().Context).GetService<ServiceSource>().GetServices().Add(this.ServiceInstance);
        return base.CreateSubtasks(filter, nodes);
    }
}
