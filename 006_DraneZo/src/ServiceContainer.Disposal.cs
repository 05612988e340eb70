/*
 * Keeps at most one sto controller per type, keyed by the type argument given when adding. Adding
 * under a type that already holds a controller disposes the old one before replacing it, and
 * Dispose disposes every non-null stored controller and then empties the dictionary.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ServiceContainer : Dictionary<Type, sto>, IDisposable, myu, anz
{
    static ServiceContainer()
    {
        TypeComparer = new TypeIdentityComparer();
    }

    public TService GetService<TService>() where TService : class, sto
    {
        sto controller = null;
        if (TryGetValue(typeof(TService), out controller))
        {
            return (TService)(object)controller;
        }

        return null;
    }

    public void AddService<TService>(TService controller) where TService : class, sto
    {
        // The key is the static type argument, not the controller's runtime type, so GetService
        // finds it only with the same TService.
        Type type = typeof(TService);

        if (ContainsKey(type))
        {
            if (this[type] != null)
                this[type].Dispose();
            this[type] = controller;
        }
        else
        {
            this.Add(type, controller);
        }
    }

    public void Dispose()
    {
        DisposeAll(true);
    }


    protected void DisposeAll(bool disposing)
    {
        if(disposing)
        {
            sto item = null;
            foreach (sto c in Values)
            {
                item = c;
                if (item == null)
                    continue;

                item.Dispose();
            }

            this.Clear();
        }
    }

    private sealed class TypeIdentityComparer : IEqualityComparer<Type>
    {
        public bool Equals(Type x, Type y)
        {
            return x == y;
        }

        public int GetHashCode(Type obj)
        {
            return obj.GetHashCode();
        }
    }
}
