/*
 * Abstract base for named providers that yield ElementBinding lists for a Context4, each holding a
 * source item set, an alias array and an enabled flag. Find picks a registered provider by name,
 * and Create returns a shallow clone of it with its own source and enabled values, leaving the
 * registered one as it was.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Versioning;
using DraneZo;

internal abstract class NamedProvider : NamedObject, ICloneable
{
    private NamedItemSet source;
    private string[] aliases;
    private bool enabled;
    internal abstract IList<ElementBinding> GetItems(Context4 context);
    protected NamedProvider(string name, string text) : base(name)
    {
        this.gqst(text);
        this.SetEnabled(true);
    }
    public NamedItemSet GetSource()
    {
        return this.source;
    }
    internal void SetSource(NamedItemSet value)
    {
        this.source = value;
    }
    public string[] GetAliases()
    {
        return this.aliases;
    }
    internal void SetAliases(string[] value)
    {
        this.aliases = value;
    }
    public bool GetEnabled()
    {
        return this.enabled;
    }
    internal void SetEnabled(bool value)
    {
        this.enabled = value;
    }
    internal static NamedProvider Find(string name)
    {
        // String == is an ordinal, case-sensitive match; the first hit wins, and null is returned
        // when none matches, which Create passes on.
        return ProviderRegistry3.duhi().FirstOrDefault(provider => provider.__nc1e401aa6ecb39c960f57aa9() == name);
    }
    internal static NamedProvider Create(string name, NamedItemSet source, bool enabled)
    {
        NamedProvider found;
        NamedProvider copy;
        found = NamedProvider.Find(name);
        if (found != null)
        {
            // MemberwiseClone is shallow, so the copy shares the aliases array with the registered
            // provider.
            copy = (NamedProvider)found.Clone();
            copy.SetSource(source);
            copy.SetEnabled(enabled);
            return copy;
        }
        return found;
    }
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
