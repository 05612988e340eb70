/*
 * Holds a name split at its last dot into namespace and type parts, together with an owner, a
 * culture and a property dictionary. GetFullName joins the parts again with a separator from
 * StringTable, and the nested builder collects properties into its own dictionary, whose result
 * has the type the constructor takes as metadataIn.
 */
using System.Collections.Generic;
using System.Globalization;

internal sealed partial class MemberBinding : pcu
{
    public MemberBinding(object dataIn, string nameIn, pke attributeProviderIn, CultureInfo cultureIn,
                           Dictionary<string, object> metadataIn)
        : base(dataIn)
    {
        int lastDot;

        lastDot = nameIn.LastIndexOf('.');

        // No dot, or a trailing dot, keeps the whole name as the type name; "A.B.C" instead yields
        // type name "C" and a namespace built by nuu.duaw from nameIn, 0 and 3.
        if (lastDot < 0 || lastDot == nameIn.Length - 1)
            typeName = nameIn;
        else
        {
            namespaceName = nuu.duaw(nameIn, 0, lastDot);
            typeName = nameIn.Substring(lastDot + 1);
        }
        SetOwner(attributeProviderIn);
        culture = cultureIn;
        properties = metadataIn;
    }

    /// <summary>
    /// Returns the full name, including the namespace part when present.
    /// </summary>
    /// <returns></returns>
    public string GetFullName()
    {
        if (namespaceName == null) return typeName;
        else return namespaceName + StringTable.aavq(243323363) + typeName;
    }

    public string GetNamespaceName()
    {
        return namespaceName;
    }

    public string GetTypeName()
    {
        return typeName;
    }

    public pke GetOwner()
    {
        return owner;
    }

    public void SetOwner(pke value)
    {
        owner = value;
    }

    public CultureInfo GetCulture()
    {
        return culture;
    }

    public object GetProperty(string name)
    {
        if (properties == null)
            return null;
        // The indexer throws KeyNotFoundException for an absent name; null comes only from a
        // missing dictionary or a stored null value.
        return properties[name];
    }

    public Dictionary<string, object> GetProperties()
    {
        return properties;
    }

    /// <summary>
    /// The Builder collecting property values.
    /// </summary>
    internal sealed partial class MemberBindingBuilder
    {
        /// <summary>Adds a property value.</summary>
        /// <param name="fieldKind">Property identifier.</param>
        /// <param name="tagValue">Property value.</param>
        public MemberBinding.MemberBindingBuilder AddProperty(string fieldKind, object tagValue)
        {
            if (properties == null)
                properties = new Dictionary<string, object>();
            // Add throws ArgumentException on a repeated fieldKind; returning this lets calls
            // chain.
            properties.Add(fieldKind, tagValue);
            return this;
        }

        /// <summary>Returns collected properties.</summary>
        public Dictionary<string, object> BuildProperties()
        {
            return properties;
        }
    }

    /// <summary>Builder object static factory method.</summary>
    /// <returns>Object own Builder.</returns>
    public static MemberBindingBuilder CreateBuilder()
    {
        return new MemberBindingBuilder();
    }
}
