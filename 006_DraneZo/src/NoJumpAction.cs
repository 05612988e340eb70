/*
 * Binds the handler's target by name, trying the exact name first and then the name prefixed with
 * '#'. When neither key exists, target keeps its prior value.
 */
using System.Collections.Generic;

internal sealed class NoJumpAction : ForwardingHandler
{
    private readonly string name;
    public NoJumpAction(string name)
    {
        this.name = name;
    }
    internal override void RegisterTargets(IDictionary<string, HandlerTarget> collection)
    {
        if (collection.ContainsKey(name))
        {
            target = collection[name];
        }
        else if (collection.ContainsKey('#' + name))
        {
            target = collection['#' + name];
        }
    }
}
