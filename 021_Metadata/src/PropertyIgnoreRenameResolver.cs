using System;
using System.Collections.Generic;
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

/// <summary>
/// Custom ContractResolver that can ignore individual properties or rename the property names during serialization and deserialization.
/// </summary>
internal sealed class PropertyIgnoreRenameResolver : DefaultContractResolver
{
    /// <summary>
    /// Ignored names, keyed by the exact declaring type; a property inherited from a base class is
    /// matched only under that base type.
    /// </summary>
    private readonly Dictionary<Type, HashSet<string>> _ignores;
    private readonly Dictionary<Type, Dictionary<string, string>> _renames;

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyIgnoreRenameResolver" /> class.
    /// </summary>
    internal PropertyIgnoreRenameResolver()
    {
        // Both maps start empty, so until something is registered every property keeps its default
        // handling.
        this._ignores = new Dictionary<Type, HashSet<string>>();
        this._renames = new Dictionary<Type, Dictionary<string, string>>();
    }

    /// <summary>
    /// Explicitly ignores the given property(s) for the given type.
    /// </summary>
    /// <param name="type">Type of object.</param>
    /// <param name="propertyNames">One or more properties to ignore.</param>
    internal void IgnoreProperties(Type type, string[] propertyNames)
    {
        // Names are added to the type's existing set, so repeated calls accumulate and duplicate
        // names collapse into one entry.
        if (!this._ignores.ContainsKey(type))
            this._ignores[type] = new HashSet<string>();

        foreach (var prop in propertyNames)
            this._ignores[type].Add(prop);
    }

    /// <summary>
    /// Renames the given property of the given type during serialization and deserialization.
    /// </summary>
    /// <param name="type">Type of object.</param>
    /// <param name="propertyName">Original property of type to be renamed.</param>
    /// <param name="newJsonPropertyName">Value to rename.</param>
    internal void RenameProperty(Type type, string propertyName, string newJsonPropertyName)
    {
        if (!this._renames.ContainsKey(type))
            this._renames[type] = new Dictionary<string, string>();

        // A later rename of the same property replaces the earlier one.
        this._renames[type][propertyName] = newJsonPropertyName;
    }

    /// <summary>
    /// Is the given property for the given type ignored?
    /// </summary>
    /// <param name="type">Type of object.</param>
    /// <param name="propertyName">Property name to test.</param>
    /// <returns>`true` if ignored, otherwise `false`.</returns>
    private bool IsIgnored(Type type, string propertyName)
    {
        if (!this._ignores.ContainsKey(type))
            return false;

        return this._ignores[type].Contains(propertyName);
    }

    /// <summary>
    /// Is the given property for the given type renamed?
    /// </summary>
    /// <param name="type">Type of object.</param>
    /// <param name="jsonPropertyName">Property name to test.</param>
    /// <param name="newJsonPropertyName">New property name (pass by referrence).</param>
    /// <returns>`true` if renamed, otherwise `false`.</returns>
    private bool IsRenamed(Type type, string jsonPropertyName, out string newJsonPropertyName)
    {
        // Either lookup failing means no rename; the out value is then null.
        if (!this._renames.TryGetValue(type, out Dictionary<string, string> renames) || !renames.TryGetValue(jsonPropertyName, out newJsonPropertyName))
        {
            newJsonPropertyName = null;
            return false;
        }

        return true;
    }

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        var prop = base.CreateProperty(member, memberSerialization);

        // The lookup uses the name the base resolver produced, before any rename below, so ignore
        // and rename entries both refer to the original JSON name.
        if (this.IsIgnored(prop.DeclaringType, prop.PropertyName))
        {
            prop.ShouldSerialize = instance => false;
            // Setting Ignored as well keeps the property out of deserialization, not just out of
            // the written output.
            prop.Ignored = true;
        }

        if (this.IsRenamed(prop.DeclaringType, prop.PropertyName, out string newJsonPropertyName))
            prop.PropertyName = newJsonPropertyName;

        return prop;
    }
}
