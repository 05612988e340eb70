/*
 * Parses a normalized name into a kind and a local part, then validates the name from where the
 * local part begins. Equality uses the full text and ignores case. In matching, wildcard patterns
 * go through PathUtil.MatchesWildcard and every other kind uses case-insensitive equality.
 * MatchAll turns address entries into patterns and filters them against an allowed set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal readonly struct PathPattern : IEquatable<PathPattern>, IPathInfo
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly PathKind kind;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string fullName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string localName;

	private PathPattern(string name, bool fromPattern)
	{
		int num = name.IndexOf('@');
		fullName = name;
		// An '@' after the first character is checked before the wildcard prefix, so "a@b" is
		// Qualified with local name "b" even if it begins with that prefix.
		if (num > 0)
		{
			kind = PathKind.Qualified;
			localName = name.Substring(num + 1);
		}
		else if (StringHelpers.StartsWithText(name, StringTable.Get(-301356944)))
		{
			kind = PathKind.Wildcard;
			localName = name;
		}
		else if (num < 0)
		{
			kind = PathKind.Plain;
			localName = name;
		}
		else
		{
			// Reached only when '@' is the first character, so "@x" becomes Prefixed with local
			// name "x".
			kind = PathKind.Prefixed;
			localName = name.Substring(1);
		}
		// For non-wildcard kinds the start is the offset of the local name, 2 for "a@b"; wildcards
		// start at 1 when built from a pattern and at 0 otherwise.
		int checkStart = ((kind != PathKind.Wildcard) ? (name.Length - localName.Length) : (fromPattern ? 1 : 0));
		PathUtil.ValidateName(name, checkStart, StringTable.Get(-301839867));
	}

	internal static PathPattern FromPattern(string name)
	{
		return new PathPattern(PathUtil.Normalize(name), fromPattern: true);
	}

	internal static PathPattern FromLiteral(string name)
	{
		return new PathPattern(PathUtil.Normalize(PathUtil.Prepare(name)), fromPattern: false);
	}

	PathKind IPathInfo.Settings()
	{
		return kind;
	}

	string IPathInfo.Title()
	{
		return fullName;
	}

	string IPathInfo.Author()
	{
		return localName;
	}

	public bool Equals(PathPattern other)
	{
		return StringHelpers.EqualsIgnoreCase(fullName, other.fullName);
	}

	public override bool Equals(object obj)
	{
		if (obj is PathPattern)
		{
			PathPattern other = (PathPattern)obj;
			return Equals(other);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// A default instance has a null name and hashes to 0.
		if (fullName != null)
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(fullName);
		}
		return 0;
	}

	public override string ToString()
	{
		return fullName;
	}

	internal static bool ContainsMatch(HashSet<PathPattern> allowedTypes, PathPattern fullName)
	{
		foreach (PathPattern allowedType in allowedTypes)
		{
			if (Matches(allowedType, fullName))
			{
				return true;
			}
		}
		return false;
	}

	private static bool Matches(PathPattern allowedType, PathPattern fullName)
	{
		if (allowedType.kind == PathKind.Wildcard)
		{
			return PathUtil.MatchesWildcard(fullName.fullName, allowedType.fullName);
		}
		return StringHelpers.EqualsIgnoreCase(fullName.fullName, allowedType.fullName);
	}

	internal static HashSet<PathPattern> MatchAll(HashSet<PathPattern> allowedTypes, HashSet<AddressEntry> values)
	{
		HashSet<PathPattern> hashSet = new HashSet<PathPattern>();
		foreach (AddressEntry value in values)
		{
			PathPattern other = FromPattern(PathUtil.GetName(value));
			// A null allowed set keeps every entry, while an empty set keeps none.
			if (allowedTypes == null)
			{
				hashSet.Add(other);
				continue;
			}
			foreach (PathPattern allowedType in allowedTypes)
			{
				PathUtil.AddIfMatch(allowedType, other, hashSet);
			}
		}
		return hashSet;
	}
}
