/*
 * Keeps permitted and excluded sets for six kinds of names, chosen by type codes 0, 1, 2, 4, 6 and
 * 7, and checks names against them, throwing ProcessingException2 on a violation. A null set means
 * that side sets no rule for its kind. ResetKind puts an empty permitted set in place, CheckChange
 * narrows a permitted set by intersecting it with new entries, and RecordChange adds to an
 * excluded set. The entry check methods route a tagged entry by its type code to one per-kind
 * checker, passing null for any side not wanted. Equality and hashing compare set contents.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class NameConstraintChecker
{
	/// <summary>
	/// Each of the twelve sets starts null and is first assigned when its kind is reset,
	/// intersected or recorded.
	/// </summary>
	private HashSet<PathKey> excludedPaths;

	private HashSet<CaseInsensitiveName> excludedCaseNames;

	private HashSet<NamePattern> excludedNamePatterns;

	private HashSet<PathPattern> excludedPathPatterns;

	private HashSet<IpPrefix> excludedAddresses;

	private HashSet<CellKey> excludedKeys;

	private HashSet<PathKey> permittedPaths;

	private HashSet<CaseInsensitiveName> permittedCaseNames;

	private HashSet<NamePattern> permittedNamePatterns;

	private HashSet<PathPattern> permittedPathPatterns;

	private HashSet<IpPrefix> permittedAddresses;

	private HashSet<CellKey> permittedKeys;

	public NameConstraintChecker()
	{
	}

	/// <summary>
	/// Checks a collection-form name against both path sets using prefix matching.
	/// </summary>
	public void CheckRange(Asn1Collection name)
	{
		CheckPaths(permittedPaths, excludedPaths, name, false);
	}

	public void CheckRangeLocator(ConfigDefaults locator)
	{
		CheckRange(Asn1Collection.FromObject(locator.Open()));
	}

	internal void AddRangeLocator(ConfigDefaults locator)
	{
		AddRange(Asn1Collection.FromObject(locator.Open()));
	}

	/// <summary>
	/// The same check as CheckRange, but with inverted set, so both sides use the suffix test
	/// instead of the prefix test.
	/// </summary>
	internal void AddRange(Asn1Collection name)
	{
		CheckPaths(permittedPaths, excludedPaths, name, true);
	}

	/// <summary>
	/// Passes null for the permitted set so that only exclusion is tested; CheckRangeAllowance does
	/// the reverse.
	/// </summary>
	public void CheckRangeDenial(Asn1Collection name)
	{
		CheckPaths(null, excludedPaths, name, false);
	}

	public void CheckRangeAllowance(Asn1Collection name)
	{
		CheckPaths(permittedPaths, null, name, false);
	}

	private static void CheckPaths(HashSet<PathKey> permitted, HashSet<PathKey> excluded, Asn1Collection name, bool inverted)
	{
		// The permitted side applies only when its set exists and either the name is non-empty or
		// the set has members, so an empty name passes an empty permitted set. The name is turned
		// into a key only when some side applies.
		bool flag = permitted != null && (name.Count != 0 || permitted.Count >= 1);
		bool flag2 = excluded != null;
		if (flag || flag2)
		{
			PathKey key = PathKey.FromCollection(name);
			// The permitted test runs first, so a name that fails both tests reports the permitted
			// error.
			if (flag && !MatchesPath(permitted, key, inverted))
			{
				throw new ProcessingException2(StringTable.Get(-301840920));
			}
			if (flag2 && MatchesPath(excluded, key, inverted))
			{
				throw new ProcessingException2(StringTable.Get(-301841105));
			}
		}
	}

	/// <summary>
	/// Uses prefix matching normally and suffix matching when inverted.
	/// </summary>
	private static bool MatchesPath(HashSet<PathKey> paths, PathKey key, bool inverted)
	{
		if (!inverted)
		{
			return PathKey.ContainsPrefixMatch(paths, key);
		}
		return PathKey.ContainsSuffixMatch(paths, key);
	}

	/// <summary>
	/// Unlike the name checkers, keys have no empty-input exemption: a permitted set that is
	/// present must contain an equal key, so an empty one rejects every key.
	/// </summary>
	private static void CheckKeys(HashSet<CellKey> permitted, HashSet<CellKey> excluded, CellKey key)
	{
		if (permitted != null && !ContainsKey(permitted, key))
		{
			throw new ProcessingException2(StringTable.Get(-301841046));
		}
		if (excluded != null && ContainsKey(excluded, key))
		{
			throw new ProcessingException2(StringTable.Get(-301835599));
		}
	}

	/// <summary>
	/// A linear scan that compares with Equals instead of using the set's own hashed lookup.
	/// </summary>
	private static bool ContainsKey(HashSet<CellKey> keys, CellKey key)
	{
		foreach (CellKey item in keys)
		{
			if (KeysEqual(item, key))
			{
				return true;
			}
		}
		return false;
	}

	private static bool KeysEqual(CellKey first, CellKey second)
	{
		return first.Equals(second);
	}

	/// <summary>
	/// Builds a new set from the entries' keys and skips entries whose key is null. With no current
	/// set, every key is taken. Otherwise a key is kept only if it equals a current key, so an
	/// empty current set yields an empty result. Example: current {A, B} and entry keys {B, C} give
	/// {B}.
	/// </summary>
	private static HashSet<CellKey> IntersectKeys(HashSet<CellKey> current, HashSet<AddressEntry> entries)
	{
		HashSet<CellKey> hashSet = new HashSet<CellKey>();
		foreach (AddressEntry entry in entries)
		{
			CellKey item = CellKey.FromObject(entry.AlgorithmId().GetValue());
			if (item == null)
			{
				continue;
			}
			if (current == null)
			{
				hashSet.Add(item);
				continue;
			}
			foreach (CellKey existing in current)
			{
				AddIfEqual(item, existing, hashSet);
			}
		}
		return hashSet;
	}

	private static void AddIfEqual(CellKey first, CellKey second, HashSet<CellKey> result)
	{
		if (first.Equals(second))
		{
			result.Add(first);
		}
	}

	/// <summary>
	/// Copies the existing set before adding, so the previous set object stays unchanged for anyone
	/// still holding it.
	/// </summary>
	private static HashSet<CellKey> AddKey(HashSet<CellKey> keys, CellKey key)
	{
		HashSet<CellKey> hashSet = ((keys != null) ? new HashSet<CellKey>(keys) : new HashSet<CellKey>());
		hashSet.Add(key);
		return hashSet;
	}

	public void CheckName(string name)
	{
		CheckNamePatterns(permittedNamePatterns, excludedNamePatterns, name);
	}

	/// <summary>
	/// Tests only the excluded name patterns; the permitted side is passed as null.
	/// </summary>
	public void AddName(string name)
	{
		CheckNamePatterns(null, excludedNamePatterns, name);
	}

	/// <summary>
	/// Tests only the permitted name patterns; the excluded side is passed as null.
	/// </summary>
	public void CheckNameDenial(string name)
	{
		CheckNamePatterns(permittedNamePatterns, null, name);
	}

	private static void CheckNamePatterns(HashSet<NamePattern> permitted, HashSet<NamePattern> excluded, string name)
	{
		bool flag = permitted != null && (name.Length != 0 || permitted.Count >= 1);
		bool flag2 = excluded != null;
		if (flag || flag2)
		{
			// A name with more than one '@' is rejected unless a configuration flag read through
			// CipherModes, defaulting to false, allows it. For "a@b@c", IndexOf gives 1 and
			// LastIndexOf gives 3, so they differ.
			if (name.IndexOf('@') != name.LastIndexOf('@') && !CipherModes.GetBool(CipherModes.LookupString27, false))
			{
				throw new ProcessingException2(StringTable.Get(-301835636));
			}
			// The name is parsed leniently here, while RecordChange builds excluded patterns with
			// Parse.
			NamePattern pattern = NamePattern.ParseLenient(name);
			if (flag && !NamePattern.ContainsMatch(permitted, pattern))
			{
				throw new ProcessingException2(StringTable.Get(-301835573));
			}
			if (flag2 && NamePattern.ContainsMatch(excluded, pattern))
			{
				throw new ProcessingException2(StringTable.Get(-301835754));
			}
		}
	}

	/// <summary>
	/// Addresses have no empty-input exemption: any permitted set that is present is applied.
	/// </summary>
	private static void CheckAddresses(HashSet<IpPrefix> permitted, HashSet<IpPrefix> excluded, byte[] address)
	{
		bool flag = permitted != null;
		bool flag2 = excluded != null;
		if (flag || flag2)
		{
			KeyBlob blob = KeyBlob.FromBytes(address);
			if (flag && !IpPrefix.ContainsMatch(permitted, blob))
			{
				throw new ProcessingException2(StringTable.Get(-301835675));
			}
			if (flag2 && IpPrefix.ContainsMatch(excluded, blob))
			{
				throw new ProcessingException2(StringTable.Get(-301835341));
			}
		}
	}

	private static void CheckCaseInsensitive(HashSet<CaseInsensitiveName> permitted, HashSet<CaseInsensitiveName> excluded, string name)
	{
		bool flag = permitted != null && (name.Length != 0 || permitted.Count >= 1);
		bool flag2 = excluded != null;
		if (flag || flag2)
		{
			CaseInsensitiveName value = CaseInsensitiveName.FromRawName(name);
			if (flag && !CaseInsensitiveName.ContainsMatch(permitted, value))
			{
				throw new ProcessingException2(StringTable.Get(-301835371));
			}
			if (flag2 && CaseInsensitiveName.ContainsMatch(excluded, value))
			{
				throw new ProcessingException2(StringTable.Get(-301835294));
			}
		}
	}

	private static void CheckPathPatterns(HashSet<PathPattern> permitted, HashSet<PathPattern> excluded, string name)
	{
		bool flag = permitted != null && (name.Length != 0 || permitted.Count >= 1);
		bool flag2 = excluded != null;
		if (flag || flag2)
		{
			// The checked name is built with FromLiteral, while RecordChange builds excluded path
			// patterns with FromPattern.
			PathPattern pattern = PathPattern.FromLiteral(name);
			if (flag && !PathPattern.ContainsMatch(permitted, pattern))
			{
				throw new ProcessingException2(StringTable.Get(-301835461));
			}
			if (flag2 && PathPattern.ContainsMatch(excluded, pattern))
			{
				throw new ProcessingException2(StringTable.Get(-301835504));
			}
		}
	}

	/// <summary>
	/// CheckReference and CheckReferenceAllowed test only the permitted side, ForbidReference and
	/// ForbidReferenceStrict only the excluded side, and RegisterReference tests both.
	/// </summary>
	public void CheckReference(ByteBuffer7 entry)
	{
		CheckReferenceAllowed(entry);
	}

	public void RegisterReference(ByteBuffer7 entry)
	{
		CheckEntry(entry, true, true);
	}

	public void CheckReferenceAllowed(ByteBuffer7 entry)
	{
		CheckEntry(entry, true, false);
	}

	public void ForbidReference(ByteBuffer7 entry)
	{
		ForbidReferenceStrict(entry);
	}

	public void ForbidReferenceStrict(ByteBuffer7 entry)
	{
		CheckEntry(entry, false, true);
	}

	/// <summary>
	/// Dispatches on the entry's type code to the matching checker, with the content converted into
	/// that kind's form. Each false flag turns its side's set into null, which disables that side.
	/// Type codes other than 0, 1, 2, 4, 6 and 7 pass with no check at all.
	/// </summary>
	private void CheckEntry(ByteBuffer7 entry, bool checkPermitted, bool checkExcluded)
	{
		WritableContent content = entry.GetValue();
		switch (entry.GetTypeCode())
		{
		case 0:
			CheckKeys(checkPermitted ? permittedKeys : null, checkExcluded ? excludedKeys : null, CellKey.FromObject(content));
			break;
		case 1:
			CheckNamePatterns(checkPermitted ? permittedNamePatterns : null, checkExcluded ? excludedNamePatterns : null, PathUtil.ToText(content));
			break;
		case 2:
			CheckCaseInsensitive(checkPermitted ? permittedCaseNames : null, checkExcluded ? excludedCaseNames : null, PathUtil.ToText(content));
			break;
		case 4:
			// Path names from entries always use prefix matching here, never the inverted suffix
			// form.
			CheckPaths(checkPermitted ? permittedPaths : null, checkExcluded ? excludedPaths : null, Asn1Collection.FromObject(content), false);
			break;
		case 6:
			CheckPathPatterns(checkPermitted ? permittedPathPatterns : null, checkExcluded ? excludedPathPatterns : null, PathUtil.ToText(content));
			break;
		case 7:
			CheckAddresses(checkPermitted ? permittedAddresses : null, checkExcluded ? excludedAddresses : null, BodyBlock.FromObject(content).GetBytes());
			break;
		}
	}

	/// <summary>
	/// Narrows the permitted set of the entry's own kind by intersecting it with this single entry.
	/// </summary>
	public void CheckChange(AddressEntry entry)
	{
		IntersectKind(entry.AlgorithmId().GetTypeCode(), new HashSet<AddressEntry> { entry });
	}

	/// <summary>
	/// Each kind hands its current permitted set, which may be null, to that type's helper and
	/// stores what it returns. An unknown kind throws InvalidOperationException with the kind
	/// appended to a table message.
	/// </summary>
	private void IntersectKind(int kind, HashSet<AddressEntry> entries)
	{
		switch (kind)
		{
		case 0:
			permittedKeys = IntersectKeys(permittedKeys, entries);
			break;
		case 1:
			permittedNamePatterns = NamePattern.Normalize(permittedNamePatterns, entries);
			break;
		case 2:
			permittedCaseNames = CaseInsensitiveName.ConvertAll(permittedCaseNames, entries);
			break;
		case 4:
			permittedPaths = PathKey.FromSources(permittedPaths, entries);
			break;
		case 6:
			permittedPathPatterns = PathPattern.MatchAll(permittedPathPatterns, entries);
			break;
		case 7:
			permittedAddresses = IpPrefix.CollectPrefixes(permittedAddresses, entries);
			break;
		default:
			throw new InvalidOperationException(StringTable.Get(-301835415) + kind.ToString());
		}
	}

	/// <summary>
	/// An empty permitted set, unlike null, turns the permitted side on for every non-empty name of
	/// that kind and for every address or key.
	/// </summary>
	public void ResetKind(int kind)
	{
		switch (kind)
		{
		case 0:
			permittedKeys = new HashSet<CellKey>();
			break;
		case 1:
			permittedNamePatterns = new HashSet<NamePattern>();
			break;
		case 2:
			permittedCaseNames = new HashSet<CaseInsensitiveName>();
			break;
		case 4:
			permittedPaths = new HashSet<PathKey>();
			break;
		case 6:
			permittedPathPatterns = new HashSet<PathPattern>();
			break;
		case 7:
			permittedAddresses = new HashSet<IpPrefix>();
			break;
		default:
			throw new InvalidOperationException(StringTable.Get(-301835415) + kind.ToString());
		}
	}

	/// <summary>
	/// Adds the entry's name to the excluded set for its kind through that type's helper. Text
	/// forms go through Parse, FromValidatedName or FromPattern, and an unknown type code throws
	/// InvalidOperationException.
	/// </summary>
	public void RecordChange(AddressEntry entry)
	{
		ByteBuffer7 name = entry.AlgorithmId();
		WritableContent content = name.GetValue();
		switch (name.GetTypeCode())
		{
		case 0:
			excludedKeys = AddKey(excludedKeys, CellKey.FromObject(content));
			break;
		case 1:
			excludedNamePatterns = NamePattern.Include(excludedNamePatterns, NamePattern.Parse(PathUtil.ToText(content)));
			break;
		case 2:
			excludedCaseNames = CaseInsensitiveName.Include(excludedCaseNames, CaseInsensitiveName.FromValidatedName(PathUtil.ToText(content)));
			break;
		case 4:
			excludedPaths = PathKey.AddMinimal(excludedPaths, PathKey.FromCollection(Asn1Collection.FromObject(content)));
			break;
		case 6:
			excludedPathPatterns = PathPattern.Include(excludedPathPatterns, PathPattern.FromPattern(PathUtil.ToText(content)));
			break;
		case 7:
			excludedAddresses = IpPrefix.AddPrefix(excludedAddresses, IpPrefix.CreateStrict(BodyBlock.FromObject(content).GetBytes()));
			break;
		default:
			throw new InvalidOperationException(StringTable.Get(-301835415) + name.GetTypeCode().ToString());
		}
	}

	/// <summary>
	/// Sums the element hash codes over all twelve sets, so the result does not depend on iteration
	/// order and agrees with the content comparison in Equals. Null and empty sets both contribute
	/// 0.
	/// </summary>
	public override int GetHashCode()
	{
		return SumHashCodes(excludedPaths) + SumHashCodes(excludedCaseNames) + SumHashCodes(excludedNamePatterns) + SumHashCodes(excludedAddresses) + SumHashCodes(excludedPathPatterns) + SumHashCodes(excludedKeys) + SumHashCodes(permittedPaths) + SumHashCodes(permittedCaseNames) + SumHashCodes(permittedNamePatterns) + SumHashCodes(permittedAddresses) + SumHashCodes(permittedPathPatterns) + SumHashCodes(permittedKeys);
	}

	private static int SumHashCodes<T>(HashSet<T> set)
	{
		int num = 0;
		if (set != null)
		{
			foreach (T item in set)
			{
				num += item.GetHashCode();
			}
		}
		return num;
	}

	public override bool Equals(object obj)
	{
		// Any object of another type, or null, is unequal. All twelve pairs of sets must match by
		// content.
		if (!(obj is NameConstraintChecker other))
		{
			return false;
		}
		if (!SetsEqual(other.excludedPaths, excludedPaths) || !SetsEqual(other.excludedCaseNames, excludedCaseNames) || !SetsEqual(other.excludedNamePatterns, excludedNamePatterns) || !SetsEqual(other.excludedAddresses, excludedAddresses) || !SetsEqual(other.excludedPathPatterns, excludedPathPatterns) || !SetsEqual(other.excludedKeys, excludedKeys) || !SetsEqual(other.permittedPaths, permittedPaths) || !SetsEqual(other.permittedCaseNames, permittedCaseNames) || !SetsEqual(other.permittedNamePatterns, permittedNamePatterns) || !SetsEqual(other.permittedAddresses, permittedAddresses) || !SetsEqual(other.permittedPathPatterns, permittedPathPatterns) || !SetsEqual(other.permittedKeys, permittedKeys))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The same reference, including both null, counts as equal. A null set against a non-null one,
	/// even an empty one, does not. Equal counts plus containment of every element of the first set
	/// in the second prove equality.
	/// </summary>
	private static bool SetsEqual<T>(HashSet<T> first, HashSet<T> second)
	{
		if (first == second)
		{
			return true;
		}
		if (first == null || second == null || first.Count != second.Count)
		{
			return false;
		}
		foreach (T item in first)
		{
			if (!second.Contains(item))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Writes an opening string from the table, then the elements with a table separator between
	/// them, then a closing ']'. The set must not be null, and ToString checks that before calling.
	/// </summary>
	private static string FormatSet<T>(HashSet<T> set)
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable.Get(-301393983));
		HashSet<T>.Enumerator enumerator = set.GetEnumerator();
		if (enumerator.MoveNext())
		{
			while (true)
			{
				stringBuilder.Append(enumerator.Current);
				if (!enumerator.MoveNext())
				{
					break;
				}
				stringBuilder.Append(StringTable.Get(-301355181));
			}
		}
		stringBuilder.Append(']');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Renders each key as its algorithm id, a colon and the hex of its content bytes, in the same
	/// bracketed list form as FormatSet.
	/// </summary>
	private static string FormatKeys(HashSet<CellKey> keys)
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable.Get(-301393983));
		HashSet<CellKey>.Enumerator enumerator = keys.GetEnumerator();
		if (enumerator.MoveNext())
		{
			while (true)
			{
				CellKey key = enumerator.Current;
				stringBuilder.Append(key.GetAlgorithm().GetId());
				stringBuilder.Append(':');
				stringBuilder.Append(ByteEncoder.EncodeHex(key.GetContent().ToBytes()));
				if (!enumerator.MoveNext())
				{
					break;
				}
				stringBuilder.Append(StringTable.Get(-301355181));
			}
		}
		stringBuilder.Append(']');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Lists the non-null permitted sets, then a heading line, then the non-null excluded sets,
	/// using the same section titles for both groups.
	/// </summary>
	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable.Get(-301835447));
		stringBuilder.AppendLine();
		if (permittedPaths != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301742902), FormatSet(permittedPaths));
		}
		if (permittedCaseNames != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301836104), FormatSet(permittedCaseNames));
		}
		if (permittedNamePatterns != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301836106), FormatSet(permittedNamePatterns));
		}
		if (permittedPathPatterns != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301379897), FormatSet(permittedPathPatterns));
		}
		if (permittedAddresses != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301836126), FormatSet(permittedAddresses));
		}
		if (permittedKeys != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301836135), FormatKeys(permittedKeys));
		}
		stringBuilder.AppendLine(StringTable.Get(-301836151));
		if (excludedPaths != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301742902), FormatSet(excludedPaths));
		}
		if (excludedCaseNames != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301836104), FormatSet(excludedCaseNames));
		}
		if (excludedNamePatterns != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301836106), FormatSet(excludedNamePatterns));
		}
		if (excludedPathPatterns != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301379897), FormatSet(excludedPathPatterns));
		}
		if (excludedAddresses != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301836126), FormatSet(excludedAddresses));
		}
		if (excludedKeys != null)
		{
			AppendSection(stringBuilder, StringTable.Get(-301836135), FormatKeys(excludedKeys));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Each section is the title, a table suffix that ends the line, and then the formatted set on
	/// its own line.
	/// </summary>
	private static void AppendSection(StringBuilder builder, string title, string text)
	{
		builder.Append(title);
		builder.AppendLine(StringTable.Get(-301351153));
		builder.Append(text);
		builder.AppendLine();
	}
}
