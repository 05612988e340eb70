/*
 * Collects named node definitions and module factories, then builds them once into type-keyed
 * definitions before handing the name map to a script context. The first ApplyBindings call
 * triggers InitializeBindings, which runs each factory's acceptor against this registry and
 * configures each pending definition. Type lookups can also create definitions on demand. One
 * static lock guards initialisation and on-demand creation across every instance.
 */
using System;
using System.Collections.Generic;

internal sealed class ServiceRegistry2 : Host
{
    private readonly List<Func<IEntryAcceptor>> moduleFactories = new List<Func<IEntryAcceptor>>();
    /// <summary>
    /// Definitions waiting for their builder delegate; configured and cleared during
    /// initialisation.
    /// </summary>
    private List<Tuple<NodeDefinition, Action<NodeDefinition.Builder2>>> pendingDefinitions = new List<Tuple<NodeDefinition, Action<NodeDefinition.Builder2>>>();
    private Dictionary<string, NodeDefinition> definitionsByName = new Dictionary<string, NodeDefinition>();
    private Dictionary<Type, NodeDefinition> definitionsByType = new Dictionary<Type, NodeDefinition>();

    /// <summary>
    /// 0 before initialisation and 2 after; no other value is assigned.
    /// </summary>
    private byte initializationState;
    
    /// <summary>
    /// A repeated name throws from Dictionary.Add before anything is queued.
    /// </summary>
    public void AddNamedBinding(string commandName, Action<NodeDefinition.Builder2> executionDelegate)
    {
        NodeDefinition definition = new NodeDefinition();
        definitionsByName.Add(commandName, definition);
        pendingDefinitions.Add(new Tuple<NodeDefinition, Action<NodeDefinition.Builder2>>(definition, executionDelegate));
    }

    public void AddModuleFactory(Func<IEntryAcceptor> commandFactory)
    {
        this.moduleFactories.Add(commandFactory);
    }

    private static object lockObject = new object();

    /// <summary>
    /// Checks the state before and after taking the lock, so only one caller runs the factories and
    /// later callers return at once. Factories run before pending definitions are configured. When
    /// two definitions report the same value type, the first one keeps the type entry.
    /// </summary>
    private void InitializeBindings()
    {
        if (initializationState == 2)
        {
            return;
        }

        lock (lockObject)
        {
            if (initializationState == 2)
            {
                return;
            }
            
            foreach (Func<IEntryAcceptor> factory in this.moduleFactories)
            {
                factory().Accept(this);
            }

            foreach (var pending in this.pendingDefinitions)
            {
                NodeDefinition.Configure(pending.Item1, pending.Item2);
                if ((!this.definitionsByType.ContainsKey(pending.Item1.GetValueType())))
                {
                    this.definitionsByType.Add(pending.Item1.GetValueType(), pending.Item1);
                }
            }

            this.moduleFactories.Clear();
            this.pendingDefinitions.Clear();
            this.initializationState = 2;
        }
    }
    
    /// <summary>
    /// Wraps a SetType call with rnd into a builder delegate and defers to
    /// GetOrCreateBindingWithAction.
    /// </summary>
    public NodeDefinition GetOrCreateBinding<T>(byte rnd)
    {
        Action<NodeDefinition.Builder2> bind = (NodeDefinition.Builder2 builder) => {
                builder.SetType<T>(rnd);
            };
        return this.GetOrCreateBindingWithAction<T>(bind);
    }

    /// <summary>
    /// The delegate is used only when the type has no definition yet; later calls get the existing
    /// one and their delegate is ignored.
    /// </summary>
    public NodeDefinition GetOrCreateBindingWithAction<T>(Action<NodeDefinition.Builder2> executionDelegate)
    {
        Type key = typeof(T);
        // Type lookups take the same lock as initialisation, so first calls for a new type are
        // serialised on the dictionary.
        lock (lockObject)
        {
            if ((!this.definitionsByType.ContainsKey(key)))
            {
                this.definitionsByType.Add(key, new NodeDefinition(executionDelegate));
            }

            return this.definitionsByType[key];
        }
    }
    
    /// <summary>
    /// Neither lookup locks or triggers initialisation, and a missing key throws
    /// KeyNotFoundException.
    /// </summary>
    public NodeDefinition GetBindingByType(Type commandTypeName)
    {
        var definition = this.definitionsByType[commandTypeName];
        return definition;
    }
    
    public NodeDefinition GetBindingByName(string commandName)
    {
        var definition = this.definitionsByName[commandName];
        return definition;
    }

    /// <summary>
    /// The state check happens outside the lock; InitializeBindings checks again before doing any
    /// work.
    /// </summary>
    internal void ApplyBindings(ScriptContext3 cacheContent)
    {
        if (this.initializationState == 0)
        {
            this.InitializeBindings();
        }
        
        cacheContent.RegisterTypes(this.definitionsByName);
    }

    public void ResetState()
    {
    }
}
