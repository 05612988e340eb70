using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Creates rule set builders over identity providers.
/// </summary>
[ComVisibleAttribute(true)]
[ScopeAttribute(ElementKind.Class)]
internal sealed class ItemSetFactory
{
    /// <summary>
    /// One catalog per factory. GetStore returns this same instance rather than a new one.
    /// </summary>
    private readonly ProductCatalog selector;

    /// <summary>
    /// Default constructor
    /// </summary>
    public ItemSetFactory()
    {
        selector = new ProductCatalog();
    }


    /// <summary>
    /// Catalog of providers
    /// </summary>
    public ProductCatalog GetStore()
    {
        return selector;
    }

    /// <summary>
    /// Builder for a single provider
    /// </summary>
    /// <param name="match">Provider instance</param>
    /// <returns>Rule set builder</returns>
    public RuleSetBuilder CreateSequence(IIdentityProvider match)
    {
        // A fresh one-element list per call, so builders made from the same provider never share a
        // list. A null match is stored as a null element, not rejected.
        System.Collections.Generic.List<IIdentityProvider> providers = new System.Collections.Generic.List<IIdentityProvider>();
        providers.Add(match);
        // With no config argument, ConfigBuilder.CreateFull() supplies the configuration, as in
        // every overload without one.
        RuleSetBuilder builder = new RuleSetBuilder((System.Collections.Generic.IList<IIdentityProvider>)providers, ConfigBuilder.CreateFull());
        return builder;
    }

    /// <summary>
    /// Builder for a single provider with specified configuration
    /// </summary>
    /// <param name="match">Provider instance</param>
    /// <param name="config">Configuration</param>
    /// <returns>Rule set builder</returns>
    public RuleSetBuilder CreateSequence(IIdentityProvider match, ConfigBuilder config)
    {
        // Same one-element wrapping as above, with the caller's configuration.
        System.Collections.Generic.List<IIdentityProvider> providers = new System.Collections.Generic.List<IIdentityProvider>();
        providers.Add(match);
        RuleSetBuilder builder = new RuleSetBuilder((System.Collections.Generic.IList<IIdentityProvider>)providers, config);
        return builder;
    }

    /// <summary>
    /// Builder for a single provider with Action&lt;ConfigBuilder&gt;
    /// </summary>
    /// <param name="match">Provider instance</param>
    /// <param name="action">Configuration action</param>
    /// <returns>Rule set builder</returns>
    public RuleSetBuilder CreateSequence(IIdentityProvider match, System.Action<ConfigBuilder> action)
    {
        System.Collections.Generic.List<IIdentityProvider> providers = new System.Collections.Generic.List<IIdentityProvider>();
        providers.Add(match);
        RuleSetBuilder builder = new RuleSetBuilder((System.Collections.Generic.IList<IIdentityProvider>)providers, action);
        return builder;
    }

    /// <summary>
    /// Builder for all providers
    /// </summary>
    /// <param name="config">Configuration</param>
    /// <returns>Rule set builder</returns>
    public RuleSetBuilder CreateSequence(ConfigBuilder config)
    {
        // The catalog is queried with an empty name array on every call. This factory keeps no
        // cached result, so each builder gets whatever the catalog resolves at that moment.
        RuleSetBuilder builder = new RuleSetBuilder(selector.ResolveItems(new string[0]), config);
        return builder;
    }

    /// <summary>
    /// Builder for all providers
    /// </summary>
    /// <param name="action">Configuration action</param>
    /// <returns>Rule set builder</returns>
    public RuleSetBuilder CreateSequence(System.Action<ConfigBuilder> action)
    {
        RuleSetBuilder builder = new RuleSetBuilder(selector.ResolveItems(new string[0]), action);
        return builder;
    }

    /// <summary>
    /// Builder for all providers
    /// </summary>
    /// <returns>Rule set builder</returns>
    public RuleSetBuilder CreateSequence()
    {
        return new RuleSetBuilder(selector.ResolveItems(new string[0]), ConfigBuilder.CreateFull());
    }

    /// <summary>
    /// Builder for the given collection
    /// </summary>
    /// <param name="match">Provider collection</param>
    /// <returns>Rule set builder</returns>
    public RuleSetBuilder CreateSequence(System.Collections.Generic.IList<IIdentityProvider> match)
    {
        // The caller's list goes to the builder as given, with no copy made here.
        RuleSetBuilder builder = new RuleSetBuilder(match, ConfigBuilder.CreateFull());
        return builder;
    }

    /// <summary>
    /// Builder for the given collection
    /// </summary>
    /// <param name="match">Provider collection</param>
    /// <param name="config">Configuration</param>
    /// <returns>Rule set builder</returns>
    public RuleSetBuilder CreateSequence(System.Collections.Generic.IList<IIdentityProvider> match, ConfigBuilder config)
    {
        RuleSetBuilder builder = new RuleSetBuilder(match, config);
        return builder;
    }

    /// <summary>
    /// Builder for the given collection
    /// </summary>
    /// <param name="match">Provider collection</param>
    /// <param name="action">Configuration action</param>
    /// <returns>Rule set builder</returns>
    public RuleSetBuilder CreateSequence(System.Collections.Generic.IList<IIdentityProvider> match, System.Action<ConfigBuilder> action)
    {
        RuleSetBuilder builder = new RuleSetBuilder(match, action);
        return builder;
    }
}
