/*
 * Acts as an identity code map: a code maps to itself, and conversions between int and uint
 * reinterpret the bits rather than range-check them. Every operation that would add, enumerate,
 * clear, compact or query stored entries throws IncorrectCMapUsageException. GetId and GetIdsFor
 * pass a Scalar's int through ToUnsigned and ToCodeList, so lookups never depend on stored state.
 */
using System.Collections.Generic;

/// <summary>
/// Represents a CMap that maps each code to itself and rejects any modification.
/// </summary>
internal sealed class CMapAdapter : IUintIndexMap, IObjectIdPool
{

    private RuleSetBase ruleSet;

    public CMapAdapter(RuleSetBase ruleSet) : base()
    {
        this.ruleSet = ruleSet;
    }

    Scalar IObjectIdPool.ToScalar(uint code)
    {
        return new Scalar(code);
    }

    /// <summary>
    /// Reports every code as reserved, whatever its value.
    /// </summary>
    public bool IsReserved(uint code)
    {

        return true;
    }

    /// <summary>
    /// The unchecked cast keeps the bit pattern, so -1 becomes 4294967295 instead of failing; ToInt
    /// reverses this.
    /// </summary>
    public uint ToUnsigned(int value)
    {
        unchecked {
        return (uint)value;
        }
    }

    /// <summary>
    /// Always returns a one-element list holding the value as a uint, so 7 yields [7].
    /// </summary>
    public System.Collections.Generic.List<uint> ToCodeList(int value)
    {
        uint[] codes = new uint[1];
        codes[0] = (uint)value;
        return new System.Collections.Generic.List<uint>(codes);
    }

    public void AddMapping(uint code, int value)
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    public void AddMapping(uint code, uint value)
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    public void AddMapping(uint code, char value)
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    public void AddMapping(uint code, long value)
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    /// <summary>
    /// Reverses ToUnsigned: 4294967295 comes back as -1.
    /// </summary>
    public int ToInt(uint code)
    {
        unchecked {
        return (int)code;
        }
    }

    public uint GetId(Scalar value)
    {
        return ToUnsigned(value.GetInt());
    }

    public System.Collections.Generic.List<uint> GetIdsFor(Scalar value)
    {
        return ToCodeList(value.GetInt());
    }

    /// <summary>
    /// There are no stored entries to enumerate, so listing throws like every mutator here.
    /// </summary>
    public System.Collections.Generic.List<uint> GetAllIds()
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    public void Register(uint code, Scalar value)
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    public void Clear()
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    public void Compact()
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    public void Reset()
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    public bool Contains(uint code)
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    public void Trim()
    {
        throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581183453));
    }

    /// <summary>
    /// No codes are tracked, so the reference count is always zero, and CodeSpaceCount always
    /// reports a single code space.
    /// </summary>
    public int GetRefCount(uint code)
    {
        return 0;
    }

    public int CodeSpaceCount()
    {
        return 1;
    }
}
