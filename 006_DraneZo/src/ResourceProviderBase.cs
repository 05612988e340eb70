/*
 * Abstract provider that reports its resource type and looks up EffectSet providers by key.
 */
using System;

internal abstract class ResourceProviderBase
{
    public abstract Type GetResourceType();
    public abstract ResourceProvider<EffectSet> Lookup(Keys.ResourceKey key);
}
