/*
 * Maps names to types in a private dictionary with the default comparer. The copying constructor
 * takes a snapshot, so later edits to the passed dictionary don't show here.
 */
using System;
using System.Collections.Generic;

internal sealed class TypeRegistry3
{
    private readonly System.Collections.Generic.IDictionary<string, System.Type> types;

    public TypeRegistry3() => this.types = new System.Collections.Generic.Dictionary<string, System.Type>();

    public TypeRegistry3(System.Collections.Generic.IDictionary<string, System.Type> a) => this.types = new System.Collections.Generic.Dictionary<string, System.Type>(a);

    /// <summary>
    /// Add throws ArgumentException on a name already registered.
    /// </summary>
    public void RegisterType(string a, System.Type b) => this.types.Add(a, b);

    internal System.Type FindType(string a) => this.types.TryGetValue(a, out System.Type b) ? b : null;
}
