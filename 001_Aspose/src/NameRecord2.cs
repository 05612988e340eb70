/*
 * Holds one name's formula bytes, its parsed expression and a flags field that caches facts about
 * the name. Bits 16 to 19 are single flags. Bits 20 to 22 (mask 7340032) record a one-time
 * classification of the name text, shared by IsPrefixAKind, IsPrefixBKind and TryResolveExternal,
 * so whichever runs first can settle the answer for the others. Bits 24 to 27 cache a two-bit
 * CacheKind per pass (primary in 24 and 25, the other pass in 26 and 27), and bits 28 and 29 mark
 * each of them valid.
 */
using Aspose.Cells;

internal sealed class NameRecord2
{
	internal static bool sharedFlag;

	internal FormulaValue2 expression;

	internal int flags;

	internal byte[] data;

	internal string text;

	internal int entryIndex;

	/// <summary>
	/// 1114112 is bits 16 and 20; bit 20 makes the classification state nonzero, so a record
	/// created this way answers false to all three prefix checks without reading text.
	/// </summary>
	internal NameRecord2(bool initialize)
	{
		if (initialize)
		{
			flags = 1114112;
		}
	}

	internal bool GetFlag(int mask)
	{
		return (flags & mask) != 0;
	}

	internal void SetFlag(int mask, bool value)
	{
		if (value)
		{
			flags |= mask;
		}
		else
		{
			flags &= ~mask;
		}
	}

	internal bool IsBit16()
	{
		return GetFlag(65536);
	}

	internal bool IsBit17()
	{
		return GetFlag(131072);
	}

	internal void SetBit17(bool value)
	{
		SetFlag(131072, value);
	}

	internal bool IsBit18()
	{
		return GetFlag(262144);
	}

	internal void SetBit18(bool value)
	{
		SetFlag(262144, value);
	}

	internal bool IsBit19()
	{
		return GetFlag(524288);
	}

	internal void SetBit19(bool value)
	{
		SetFlag(524288, value);
	}

	/// <summary>
	/// State 2097152 means A, and any other nonzero state means the name is settled as not A. On a
	/// zero state, text is matched as an underscore, four letters compared case-insensitively by
	/// OR-ing 0x20, then a dot at index 5, and a match on the B pattern records B instead. When
	/// neither pattern matches the state stays 0, so text is checked again next time and must not
	/// be null.
	/// </summary>
	internal bool IsPrefixAKind()
	{
		int state = flags & 7340032;
		if (state == 2097152)
		{
			return true;
		}
		if (state != 0)
		{
			return false;
		}
		string name = text;
		if (name.Length > 5 && name[0] == '_' && name[5] == '.' && (name[1] | 0x20) == 120 && (name[2] | 0x20) == 108 && (name[3] | 0x20) == 112 && (name[4] | 0x20) == 109)
		{
			flags |= 2097152;
			return true;
		}
		if (name.Length > 6 && name[0] == '_' && name[6] == '.' && (name[1] | 0x20) == 120 && (name[2] | 0x20) == 108 && (name[3] | 0x20) == 101 && (name[4] | 0x20) == 116 && (name[5] | 0x20) == 97)
		{
			flags |= 4194304;
		}
		return false;
	}

	/// <summary>
	/// Mirrors IsPrefixAKind with B state 4194304: B is tested first, and an A match is recorded
	/// before false is returned.
	/// </summary>
	internal bool IsPrefixBKind()
	{
		int state = flags & 7340032;
		if (state == 4194304)
		{
			return true;
		}
		if (state != 0)
		{
			return false;
		}
		string name = text;
		if (name.Length > 6 && name[0] == '_' && name[6] == '.' && (name[1] | 0x20) == 120 && (name[2] | 0x20) == 108 && (name[3] | 0x20) == 101 && (name[4] | 0x20) == 116 && (name[5] | 0x20) == 97)
		{
			flags |= 4194304;
			return true;
		}
		if (name.Length > 5 && name[0] == '_' && name[5] == '.' && (name[1] | 0x20) == 120 && (name[2] | 0x20) == 108 && (name[3] | 0x20) == 112 && (name[4] | 0x20) == 109)
		{
			flags |= 2097152;
		}
		return false;
	}

	/// <summary>
	/// State 3145728 (bits 20 and 21) marks success; it differs from the A state, so IsPrefixAKind
	/// still returns false for it. A name matching either prefix is recorded as that prefix and
	/// rejected. Otherwise data is scanned only when bit 16 is clear and NeedsRecalc is false, and
	/// any failure sets bit 20 so later calls return false at once.
	/// </summary>
	internal bool TryResolveExternal(EvalContext2 context)
	{
		int state = flags & 7340032;
		if (state == 3145728)
		{
			return true;
		}
		if (state != 0)
		{
			return false;
		}
		string name = text;
		if (name.Length > 6 && name[0] == '_' && name[6] == '.' && (name[1] | 0x20) == 120 && (name[2] | 0x20) == 108 && (name[3] | 0x20) == 101 && (name[4] | 0x20) == 116 && (name[5] | 0x20) == 97)
		{
			flags |= 4194304;
			return false;
		}
		if (name.Length > 5 && name[0] == '_' && name[5] == '.' && (name[1] | 0x20) == 120 && (name[2] | 0x20) == 108 && (name[3] | 0x20) == 112 && (name[4] | 0x20) == 109)
		{
			flags |= 2097152;
			return false;
		}
		if (!IsBit16() && !NeedsRecalc(context))
		{
			TypeFilter filter = new TypeFilter(FormulaValue.uvv(582), context.adrv(), false, true, true);
			filter.ReadBlock(data, 0, -1);
			if (filter.IsMatched())
			{
				flags |= 3145728;
				return true;
			}
		}
		flags |= 1048576;
		return false;
	}

	internal int GetStateBits()
	{
		return flags & 7340032;
	}

	internal void AddFlags(int mask)
	{
		flags |= mask;
	}

	/// <summary>
	/// Returns None while bit 18 is set, or the cached kind for the requested pass when its valid
	/// bit (28 or 29) is set. On a miss it evaluates expression, or else the Name found under text,
	/// and caches the result in two bits, so CacheKind values must fit in 0 to 3.
	/// </summary>
	internal CacheKind ResolveReference(EvalContext3 context, bool primary)
	{
		if ((flags & 0x40000) != 0)
		{
			return CacheKind.None;
		}
		if (primary)
		{
			if ((flags & 0x10000000) != 0)
			{
				return (CacheKind)((flags & 0x3000000) >> 24);
			}
		}
		else if ((flags & 0x20000000) != 0)
		{
			return (CacheKind)((flags & 0xC000000) >> 26);
		}
		CacheKind kind;
		if (expression != null)
		{
			kind = expression.nqj(context, primary);
			if (primary)
			{
				flags |= 268435456;
				// -50331649 is ~0x3000000, which clears the old primary kind before the new one is
				// ORed in.
				flags &= -50331649;
				flags |= (int)kind << 24;
			}
			else
			{
				flags |= 536870912;
				flags &= -201326593;
				flags |= (int)kind << 26;
			}
			return kind;
		}
		Aspose.Cells.Name name = context.alwv.aayh.cjcq[text];
		kind = new NameReferenceExpression(ValueKind6.NameReference, name, -1).EvaluateValue(context, primary);
		// Bit 18 is tested again after evaluation: if it is set by then, None is returned and
		// nothing is cached, and a kind cached in the meantime is not overwritten.
		if ((flags & 0x40000) != 0)
		{
			return CacheKind.None;
		}
		if (primary)
		{
			if ((flags & 0x10000000) == 0)
			{
				flags |= 268435456;
				flags &= -50331649;
				flags |= (int)kind << 24;
			}
		}
		else if ((flags & 0x20000000) == 0)
		{
			flags |= 536870912;
			flags &= -201326593;
			flags |= (int)kind << 26;
		}
		return kind;
	}

	internal void SetResolvedReference(CacheKind kind, bool primary)
	{
		if (primary)
		{
			flags |= 268435456;
			flags &= -50331649;
			flags |= (int)kind << 24;
		}
		else
		{
			flags |= 536870912;
			flags &= -201326593;
			flags |= (int)kind << 26;
		}
	}

	internal void SetBothReferences(CacheKind kind)
	{
		// 805306368 sets both valid bits 28 and 29, and -251658241 is ~0xF000000, clearing both
		// kind fields before kind is stored in each.
		flags |= 805306368;
		flags &= -251658241;
		flags |= (int)kind << 24 | (int)kind << 26;
	}

	internal bool IsDataMissing()
	{
		if (data != null)
		{
			return data.Length < 3;
		}
		return true;
	}

	/// <summary>
	/// Null or fewer than 3 bytes is always true. Otherwise, when the sheets condition holds, 3 to
	/// 5 bytes still count as true (a 4-byte array, for example). NeedsRecalc and
	/// IsPlainDataUnusable apply the same rule.
	/// </summary>
	internal bool NeedsRewrite(WorksheetCollection sheets)
	{
		if (data != null && data.Length >= 3)
		{
			if (sheets != null && sheets.cjet().cisy())
			{
				return data.Length <= 5;
			}
			return false;
		}
		return true;
	}

	internal bool NeedsRecalc(EvalContext2 context)
	{
		if (data != null && data.Length >= 3)
		{
			if (!context.adrx())
			{
				return data.Length <= 5;
			}
			return false;
		}
		return true;
	}

	internal static bool IsPlainDataUnusable(WorksheetCollection sheets, byte[] bytes)
	{
		if (bytes != null && bytes.Length >= 3)
		{
			if (sheets != null && sheets.cjet().cisy())
			{
				return bytes.Length <= 5;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Looks for bytes 25 then 1 at offset 2 or 4; with shortHeader the array needs at least 7
	/// bytes, otherwise at least 9.
	/// </summary>
	internal bool HasMarker(bool shortHeader)
	{
		if (data == null)
		{
			return false;
		}
		int offset = (shortHeader ? 2 : 4);
		if (data.Length > offset + 4 && data[offset] == 25 && data[offset + 1] == 1)
		{
			return true;
		}
		return false;
	}

	internal void Initialize(byte kind, bool relative)
	{
		data = FormulaParser3.BuildByteRequest(kind, relative);
		expression = ErrorValue.agsl(kind);
		SetBit18(false);
	}

	/// <summary>
	/// Bit 18 is always cleared. The expression is dropped when bit 19 is set or zja() is true;
	/// otherwise it is kept and passed to ziu with 1.
	/// </summary>
	internal void Release(EvalContext3 context)
	{
		SetBit18(false);
		if (expression != null)
		{
			if (IsBit19() || expression.zja())
			{
				expression = null;
			}
			else
			{
				expression.ziu(context, 1);
			}
		}
	}

	internal void ResetState()
	{
		// -319553537 is ~0x130C0000, which clears bits 18, 19, 24, 25 and 28, so the primary
		// cached kind is dropped while the other pass's cache (bits 26, 27 and 29) survives.
		flags &= -319553537;
		expression = null;
	}
}
