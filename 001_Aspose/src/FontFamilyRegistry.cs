/*
 * Keeps a two-way mapping between family names and object identifiers, filled once in the static
 * constructor, with names compared case-insensitively. Each public getter goes from name to
 * identifier, then through ResourceFinder.FindLayout to a factory or its parameters. It returns
 * null as soon as a step yields nothing.
 */
using System;
using System.Collections.Generic;

internal static partial class FontFamilyRegistry
{
    private static readonly Dictionary<string, ObjectIdentifier> identifiersByName;
    private static readonly Dictionary<ObjectIdentifier, string> namesByIdentifier;

    static FontFamilyRegistry()
    {
        identifiersByName = new Dictionary<string, ObjectIdentifier>(StringComparer.OrdinalIgnoreCase);
        namesByIdentifier = new Dictionary<ObjectIdentifier, string>();
        Register(StringTable.Get(-301851858), OidRegistry.RegistryOid32);
        Register(StringTable.Get(-301851873), OidRegistry.RegistryOid25);
        Register(StringTable.Get(-301851896), OidRegistry.RegistryOid33);
        Register(StringTable.Get(-301851783), OidRegistry.RegistryOid26);
        Register(StringTable.Get(-301851798), OidRegistry.RegistryOid27);
        Register(StringTable.Get(-301851813), OidRegistry.RegistryOid19);
        Register(StringTable.Get(-301851820), OidRegistry.RegistryOid29);
        Register(StringTable.Get(-301851835), OidRegistry.RegistryOid1);
        Register(StringTable.Get(-301852490), OidRegistry.RegistryOid18);
        Register(StringTable.Get(-301852505), OidRegistry.RegistryOid12);
        Register(StringTable.Get(-301852528), OidRegistry.RegistryOid28);
        Register(StringTable.Get(-301852543), OidRegistry.RegistryOid30);
    }

    /// <summary>
    /// An identifier that FindLayout can't resolve throws, which makes the static constructor fail
    /// and the type unusable. Dictionary.Add also throws on a repeated name, in any letter case, or
    /// a repeated identifier.
    /// </summary>
    private static void Register(string name, ObjectIdentifier identifier)
    {
        if (Find(identifier) == null)
        {
            throw new InvalidOperationException();
        }
        identifiersByName.Add(name, identifier);
        namesByIdentifier.Add(identifier, name);
    }

    private static LazyFactoryBase Find(ObjectIdentifier identifier)
    {
        return ResourceFinder.FindLayout(identifier);
    }

    public static DomainParameters6 GetFace(string name)
    {
        ObjectIdentifier identifier = GetIdentifier(name);
        if (identifier != null)
        {
            return GetFaceOf(identifier);
        }
        return null;
    }

    public static LazyFactoryBase GetFont(string name)
    {
        ObjectIdentifier identifier = GetIdentifier(name);
        if (identifier != null)
        {
            return GetFontName(identifier);
        }
        return null;
    }

    /// <summary>
    /// The null-conditional call turns an unregistered identifier into null instead of an
    /// exception.
    /// </summary>
    public static DomainParameters6 GetFaceOf(ObjectIdentifier identifier)
    {
        return GetFontName(identifier)?.GetParameters();
    }

    /// <summary>
    /// Only registered identifiers reach Find, and Find runs again on every call instead of keeping
    /// the factory.
    /// </summary>
    public static LazyFactoryBase GetFontName(ObjectIdentifier identifier)
    {
        if (!namesByIdentifier.ContainsKey(identifier))
        {
            return null;
        }
        return Find(identifier);
    }
}
