/*
 * The static constructor builds three IntegerTripleSequence groups, each from 1024 and three
 * BouncyCastle BigIntegers parsed from strings returned by StringTable.xjd, and registers each one
 * under a name and an ObjectIdentifier. A lookup by name goes from name to identifier through
 * FindIdentifier, then from identifier to group, and names compare case-insensitively.
 */
using System;
using System.Collections.Generic;

internal static partial class StandardGroups
{
private static readonly IntegerTripleSequence group1;
private static readonly IntegerTripleSequence group2;
private static readonly IntegerTripleSequence group3;
private static readonly Dictionary<string, ObjectIdentifier> identifiersByName;
private static readonly Dictionary<ObjectIdentifier, IntegerTripleSequence> groupsByIdentifier;

/// <summary>
/// Both dictionaries are created before the Register calls that fill them. A duplicate name or
/// identifier makes Add throw, which surfaces as a TypeInitializationException on first use of the
/// class.
/// </summary>
static StandardGroups()
{
group1 = new IntegerTripleSequence(1024, new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301984281)), new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301962717)), new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301962665)));
group2 = new IntegerTripleSequence(1024, new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301963117)), new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301962785)), new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301963005)));
group3 = new IntegerTripleSequence(1024, new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301961656)), new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301962092)), new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301962184)));
identifiersByName = new Dictionary<string, ObjectIdentifier>(StringComparer.OrdinalIgnoreCase);
groupsByIdentifier = new Dictionary<ObjectIdentifier, IntegerTripleSequence>();

Register(StringTable.xjd(-301961980), PropertyKeys.bysq, group1);
Register(StringTable.xjd(-301961883), PropertyKeys.bysr, group2);
Register(StringTable.xjd(-301961914), PropertyKeys.bysu, group3);
}

private static void Register(string name, ObjectIdentifier identifier, IntegerTripleSequence group)
{
identifiersByName.Add(name, identifier);
groupsByIdentifier.Add(identifier, group);
}

/// <summary>
/// Returns null when FindIdentifier returns no identifier for the name.
/// </summary>
public static IntegerTripleSequence GetGroup(string name)
{
ObjectIdentifier identifier = FindIdentifier(name);

if (identifier != null)
{
return GetGroup(identifier);
}

return null;
}
}
