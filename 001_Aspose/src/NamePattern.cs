/*
 * Immutable name pattern, sorted into a kind from its text when it is built. Equality and hashing
 * compare the full name case-insensitively. ContainsMatch compares by the pattern's kind instead:
 * full names for EditorId, short names for the alias kind, PathUtil for NtUserName, and otherwise
 * the candidate's short name against the pattern's full name. Normalize parses each entry. With no
 * patterns it keeps the entry as it is; otherwise it hands the entry to PathUtil.bpsn together
 * with every pattern, which fills the result set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security;

internal readonly struct NamePattern : IEquatable<NamePattern>, IPathInfo
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly PathKind kind;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string fullName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string shortName;

	private NamePattern(string text, bool strict)
	{
		int separatorIndex = text.IndexOf('@');
		fullName = text;
		// '@' after the first character makes an EditorId whose short name follows the '@' ("a@b"
		// gives "b"). A string-table prefix makes NtUserName, no '@' makes WindowsUserName, and a
		// leading '@' makes the alias kind without it ("@abc" gives "abc").
		if (separatorIndex > 0)
		{
			kind = PathKind.EditorId;
			shortName = text.Substring(separatorIndex + 1);
		}
		else if (StringHelpers.StartsWithText(text, StringTable.xjd(-301356944)))
		{
			kind = PathKind.NtUserName;
			shortName = text;
		}
		else if (separatorIndex < 0)
		{
			kind = PathKind.WindowsUserName;
			shortName = text;
		}
		else
		{
			kind = PathKind.NtUserNameAlias;
			shortName = text.Substring(1);
		}
		// For NtUserName the offset is 1 when strict and 0 otherwise. For the other kinds it is
		// the length cut from the front: 2 for "a@b", 1 for "@abc" and 0 without '@'.
		int offset = (kind == PathKind.NtUserName) ? (strict ? 1 : 0) : (text.Length - shortName.Length);
		PathUtil.bpsm(text, offset, StringTable.xjd(-301839700));
	}

	internal static NamePattern Parse(string text)
	{
		return new NamePattern(PathUtil.bpsn(text), strict: true);
	}

	internal static NamePattern ParseLenient(string text)
	{
		return new NamePattern(PathUtil.bpsn(text), strict: false);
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
		return shortName;
	}

	/// <summary>
	/// Equals and GetHashCode both ignore case on the full name, which keeps the two consistent in
	/// a HashSet; a default value with a null name hashes to 0.
	/// </summary>
	public bool Equals(NamePattern other)
	{
		return StringHelpers.EqualsIgnoreCase(fullName, other.fullName);
	}

	public override bool Equals(object obj)
	{
		if (obj is NamePattern)
		{
			NamePattern other = (NamePattern)obj;
			return Equals(other);
		}
		return false;
	}

	public override int GetHashCode()
	{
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

	internal static bool ContainsMatch(HashSet<NamePattern> patterns, NamePattern candidate)
	{
		// This is a linear scan, because Matches is not the set's equality and set lookup cannot
		// find matches.
		foreach (NamePattern item in patterns)
		{
			if (Matches(item, candidate))
			{
				return true;
			}
		}
		return false;
	}

	private static bool Matches(NamePattern pattern, NamePattern candidate)
	{
		return pattern.kind switch
		{
			PathKind.EditorId => StringHelpers.EqualsIgnoreCase(candidate.fullName, pattern.fullName), 
			PathKind.NtUserNameAlias => StringHelpers.EqualsIgnoreCase(candidate.shortName, pattern.shortName), 
			PathKind.NtUserName => PathUtil.bpsm(candidate.shortName, pattern.fullName), 
			_ => StringHelpers.EqualsIgnoreCase(candidate.shortName, pattern.fullName), 
		};
	}

	internal static HashSet<NamePattern> Normalize(HashSet<NamePattern> patterns, HashSet<AddressEntry> entries)
	{
		HashSet<NamePattern> hashSet = new HashSet<NamePattern>();
		foreach (AddressEntry item in entries)
		{
			NamePattern pattern = Parse(PathUtil.bpsm(item));
			if (patterns == null)
			{
				hashSet.Add(pattern);
				continue;
			}
			foreach (NamePattern item2 in patterns)
			{
				PathUtil.bpsn(item2, pattern, hashSet);
			}
		}
		return hashSet;
	}
}
