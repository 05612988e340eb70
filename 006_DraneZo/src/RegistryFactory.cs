/*
 * Passes the registry to the base processor and keeps the scope kind. CreateInstance returns null
 * for types TypeHelpers rejects and otherwise calls the parameterless constructor via Activator.
 */
using System;

internal sealed class RegistryFactory : DelegatingProcessor
{
    private readonly ScopeKind _scope;

    public RegistryFactory(ScopeKind scope, IRegistry2<IElementAcceptor> registry) : base(registry)
    {
        _scope = scope;
    }

    private static object CreateInstance(Type objType)
    {
        if (!TypeHelpers.CanCreateInstance(objType))
        {
            return null;
        }
        return Activator.CreateInstance(objType);
    }
}
