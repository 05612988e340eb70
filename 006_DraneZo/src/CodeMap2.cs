/*
 * Keeps a two-way map between uint codes and sequences of int units. CodeToUnits gives each code
 * its units, and UnitsToCode, keyed by content through SequenceComparer, lists every code
 * registered for a sequence in the order added. The Add and Set methods write both dictionaries
 * and then call Trim, although Add calls are skipped while suspended. The Get methods read the
 * dictionaries and fall back to empty results or 0 for unknown keys. The Scalar methods go through
 * the single-unit paths, whose lookups share the reusable unitBuffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;

#pragma warning disable CS1591
#pragma warning disable SA1600

/// <summary>
/// Bidirectional mapping between <see cref="T:System.UInt32"/> and <see cref="T:System.Collections.Generic.List`1"/>.
/// Whereas the number of code can be anything between 0 to 0xFFFFFFFF, in practice most of the mappings are done to
/// single character unicode
/// </summary>
internal sealed class CodeMap2 : CacheBase, IUintConverter, IObjectIdPool
{
	/// <summary>
	/// Each code maps to its own copy of the units; later adds for the same code append to that
	/// copy, never to a list that is also a key in UnitsToCode.
	/// </summary>
	internal readonly Dictionary<uint, List<int>> CodeToUnits = new Dictionary<uint, List<int>>();

	/// <summary>
	/// Keys compare by content, so two distinct lists holding the same units find the same entry;
	/// GetCode returns the first code in the value list.
	/// </summary>
	internal readonly Dictionary<List<int>, List<uint>> UnitsToCode = new Dictionary<List<int>, List<uint>>(new SequenceComparer());

	/// <summary>
	/// One-element scratch key for single-unit lookups; each call overwrites index 0 first, and it
	/// is never stored as a key.
	/// </summary>
	private readonly List<int> unitBuffer = new List<int>(1) { 0 };

	public CodeMap2(RuleSetBase ruleSet)
		: base(ruleSet)
	{
	}

	public sealed class SequenceComparer : IEqualityComparer<List<int>>
	{
		public bool Equals(List<int> x, List<int> y)
		{
			if (x.Count != y.Count)
			{
				return false;
			}

			for (int i = 0; i < x.Count; i++)
			{
				if (x[i] != y[i])
				{
					return false;
				}
			}

			return true;
		}

		public int GetHashCode(List<int> obj)
		{
			int hash = 17;
			for (int i = 0; i < obj.Count; i++)
			{
				// Order-sensitive: [1, 2] hashes to ((17*23+1)*23)+2 = 9018, while [2, 1] gives
				// 9040.
				hash = (hash * 23) + obj[i];
			}

			return hash;
		}
	}

	public string GetText(uint code)
	{
		if (!CodeToUnits.ContainsKey(code))
		{
			return string.Empty;
		}

		List<int> ints = CodeToUnits[code];
		if (ints.Count == 1)
		{
			try
			{
				// ConvertFromUtf32 throws for values it rejects, such as a lone surrogate or
				// anything above 0x10FFFF, and the fallback keeps only the low 16 bits as one
				// char.
				return char.ConvertFromUtf32(ints[0]);
			}
			catch
			{
				return ((char)ints[0]).ToString();
			}
		}

		// Capacity is the unit count, but units above 0xFFFF append two chars, so the builder may
		// grow.
		StringBuilder stringBuilder = new StringBuilder(ints.Count);
		foreach (int i in ints)
		{
			try
			{
				stringBuilder.Append(char.ConvertFromUtf32(i));
			}
			catch
			{
				stringBuilder.Append((char)i);
			}
		}

		return stringBuilder.ToString();
	}

	public List<int> GetUnits(uint code)
	{
		if (!CodeToUnits.ContainsKey(code))
		{
			return new List<int>();
		}

		// Returns the stored list itself, so changing it changes the map; an unknown code gets a
		// fresh empty list instead.
		return CodeToUnits[code];
	}

	public int GetFirstUnit(uint code)
	{
		if (!CodeToUnits.ContainsKey(code))
		{
			// 0 is also returned for an unknown code, so it cannot be told apart from a real unit
			// 0; a code stored with an empty list throws on index 0.
			return 0;
		}

		return CodeToUnits[code][0];
	}

	public bool IsReserved(uint code)
	{
		return CodeToUnits.ContainsKey(code);
	}

	public uint GetCode(List<int> gn)
	{
		if (!UnitsToCode.ContainsKey(gn))
		{
			return 0u;
		}

		return UnitsToCode[gn][0];
	}

	public uint GetCodeForUnit(int gn)
	{
		unitBuffer[0] = gn;
		return GetCode(unitBuffer);
	}

	public List<uint> GetCodes(List<int> gn)
	{
		if (!UnitsToCode.ContainsKey(gn))
		{
			return new List<uint>();
		}

		// Returns the live list of codes, not a copy.
		return UnitsToCode[gn];
	}

	public List<uint> GetCodes(int gn)
	{
		unitBuffer[0] = gn;
		return GetCodes(unitBuffer);
	}

	public List<uint> GetAllIds()
	{
		return new List<uint>(CodeToUnits.Keys);
	}

	/// <summary>
	/// While suspended, codes the document handle does not match are dropped silently. The passed
	/// list itself becomes the key; the stored value is a copy.
	/// </summary>
	public void Add5(uint code, List<int> gn)
	{
		if (isSuspended && !documentHandle.MatchesCodePoint(code))
		{
			return;
		}

		if (!CodeToUnits.ContainsKey(code))
		{
			// The value is a copy, so later AddRange calls never alter gn, which stays a key
			// below.
			CodeToUnits[code] = new List<int>(gn);
		}
		else
		{
			// A repeated code appends, so adding [65] and then [66] for code 7 leaves
			// CodeToUnits[7] = [65, 66], while UnitsToCode gets separate [65] and [66] entries,
			// each listing 7.
			CodeToUnits[code].AddRange(gn);
		}

		if (!UnitsToCode.ContainsKey(gn))
		{
			UnitsToCode[gn] = new List<uint>();
		}

		UnitsToCode[gn].Add(code);
		Trim();
	}

	public void Add4(uint code, int[] gn)
	{
		if (isSuspended && !documentHandle.MatchesCodePoint(code))
		{
			return;
		}

		// Unlike in Add5, the key here is a new list built from the array, so it does not depend
		// on the caller's data.
		List<int> item = new List<int>(gn);
		if (!CodeToUnits.ContainsKey(code))
		{
			CodeToUnits[code] = new List<int>(gn);
		}
		else
		{
			CodeToUnits[code].AddRange(gn);
		}

		if (!UnitsToCode.ContainsKey(item))
		{
			UnitsToCode[item] = new List<uint>();
		}

		UnitsToCode[item].Add(code);
		Trim();
	}

	public void Set(uint code, int gn)
	{
		Set(code, new List<int>(new int[1] { gn }));
	}

	public void Set(uint code, List<int> gn)
	{
		// Replaces rather than appends the units; the code stays listed under any sequence it was
		// mapped to before.
		CodeToUnits[code] = new List<int>(gn);
		if (!UnitsToCode.ContainsKey(gn))
		{
			UnitsToCode[gn] = new List<uint>();
		}

		UnitsToCode[gn].Add(code);
		Trim();
	}

	public void Add9(uint code, int gn)
	{
		Add4(code, new int[1] { gn });
	}

	public void Add8(uint code, uint gn)
	{
		Add4(code, new int[1] { (int)gn });
	}

	public void Add7(uint code, char gn)
	{
		Add4(code, new int[1] { gn });
	}

	public void Add6(uint code, long gn)
	{
		Add4(code, new int[1] { (int)gn });
	}

	public Scalar GetScalar(uint code)
	{
		return new Scalar(GetText(code));
	}

	public uint GetId(Scalar crm)
	{
		return GetCodeForUnit((int)crm);
	}

	public List<uint> GetIdsFor(Scalar crm)
	{
		return GetCodes((int)crm);
	}

	public void Register(uint code, Scalar crm)
	{
		try
		{
			// An InvalidCastException from the Scalar-to-int conversion is rethrown as
			// IncorrectFontUsageException.
			Add9(code, (int)crm);
		}
		catch (InvalidCastException)
		{
			throw new IncorrectFontUsageException(StringDecoder2.GetString(1581184845));
		}
	}

	public void Clear()
	{
		// Both directions are cleared together, so neither keeps entries the other lacks.
		CodeToUnits.Clear();
		UnitsToCode.Clear();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int CodeSpaceCount()
	{
		return CodeToUnits.Keys.Count;
	}
}
