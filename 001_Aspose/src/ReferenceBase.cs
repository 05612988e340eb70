/*
 * Represents a formula token stored as a slice of a shared byte array, with a lazily created cache
 * for its resolved value. Resolve reads the slice header to decide whether the token refers to a
 * cell, evaluates it once and caches the outcome, and Evaluate goes through that result.
 * AppendText renders the same header as a cell's text, a group item name or a fixed string.
 * Equality compares slices byte by byte.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Aspose.Cells;

internal class ReferenceBase : ExpressionBase2
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected CalcCache formulaCache;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected byte[] tokenBytes;

    /// <summary>
    /// Start of this token inside tokenBytes; every byte index used by this class is relative to
    /// it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int tokenOffset;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int tokenLength;

    public ReferenceBase(byte[] bytes, int offset, int length)
    {
        tokenBytes = bytes;
        tokenOffset = offset;
        tokenLength = length;
    }

    internal int GetTokenOffset()
    {
        return tokenOffset;
    }

    /// <summary>
    /// Only the array's bounds are checked, so callers must keep the index below tokenLength.
    /// </summary>
    internal byte ReadByteAt(int index)
    {
        return tokenBytes[tokenOffset + index];
    }

    /// <summary>
    /// The index argument is not used; the cache is created once and then kept.
    /// </summary>
    public override void EnsureFormulaCache(int index)
    {
        if (formulaCache == null)
        {
            formulaCache = new CalcCache();
        }
    }

    /// <summary>
    /// With nothing cached yet the token counts as evaluable; otherwise the cached result decides.
    /// </summary>
    public override bool CanEvaluateIn(EvalContext3 context, int index)
    {
        return formulaCache == null || formulaCache.Result == null || formulaCache.Result.CanEvaluateIn(context, index);
    }

    [SpecialName]
    public override CalcCache FormulaCache()
    {
        return formulaCache;
    }

    [SpecialName]
    public override void FormulaCache(CalcCache cache)
    {
        formulaCache = cache;
    }

    [SpecialName]
    public override ValueKind4 TokenKind()
    {
        return ValueKind4.Binary;
    }

    /// <summary>
    /// Returns the whole backing array, not just this token's slice.
    /// </summary>
    [SpecialName]
    public override object Payload()
    {
        return tokenBytes;
    }

    /// <summary>
    /// If the target is this same object, one Resolve pass is tried; a target that is still this
    /// token yields the default error value instead of recursing.
    /// </summary>
    public override object Evaluate(EvalContext3 context)
    {
        FormulaValue2 target = ResolveTarget(context);
        if (ReferenceEquals(target, this))
        {
            target = target.Resolve(context);
        }
        if (!ReferenceEquals(target, this))
        {
            return target.Evaluate(context);
        }
        return ErrorValue.Default.GetValue();
    }

    /// <summary>
    /// Builds a new token over the same slice of the same array.
    /// </summary>
    public override Token2 CreateResult(EvalContext2 context)
    {
        return TokenFactory.Create(tokenBytes, tokenOffset, tokenLength);
    }

    [SpecialName]
    public override byte FirstByte()
    {
        return ReadByteAt(0);
    }

    [SpecialName]
    public override bool IsVolatile()
    {
        return false;
    }

    public override bool IsStable(EvalContext3 context, bool recursive)
    {
        return true;
    }

    /// <summary>
    /// The cache is filled on the first call, so later calls return the stored result, NullRef
    /// included, without rereading bytes.
    /// </summary>
    public override FormulaValue2 Resolve(EvalContext3 context)
    {
        if (formulaCache != null)
        {
            if (formulaCache.Result != null)
            {
                return formulaCache.Result;
            }
        }
        else
        {
            formulaCache = new CalcCache();
        }
        // Header bytes 24, 7 mark a cell reference; it is evaluated only when the 16-bit value at
        // token byte 2 is below the context row, using the context row and the column in byte 4.
        if (ReadByteAt(0) == 24 && ReadByteAt(1) == 7 && BitConverter.ToUInt16(tokenBytes, tokenOffset + 2) < context.Row)
        {
            formulaCache.Result = ValueConverter2.EvaluateCellResult(context.Cells, context.Row, ReadByteAt(4) & 255, false, context);
            return formulaCache.Result;
        }
        // Caching NullRef makes a non-matching token resolve the same way on every later call.
        formulaCache.Result = NullTypeMarker.NullRef;
        return NullTypeMarker.NullRef;
    }

    public override void AppendText(StringBuilder builder, FormatOptions options)
    {
        if (ReadByteAt(0) != 24)
        {
            return;
        }
        byte b = ReadByteAt(1);
        if (b != 7)
        {
            // Subtype 29 reads a 32-bit index at token byte 2 and passes it to the group object in
            // options.Target, whose type depends on options.Kind.
            if (b == 29 && options != null)
            {
                if (options.Kind == ActionKind.SHRFMLA_GROUP)
                {
                    int index = BitConverter.ToInt32(tokenBytes, tokenOffset + 2);
                    ((PageRef)options.Target).AppendTo(builder, index, false);
                    return;
                }
                if (options.Kind == ActionKind.MATRIX_GROUP)
                {
                    int index = BitConverter.ToInt32(tokenBytes, tokenOffset + 2);
                    ((CacheField)options.Target).AppendFieldName(builder, index);
                    return;
                }
            }
        }
        else if (options != null)
        {
            // Subtype 7 looks up the cell by the 16-bit row at token byte 2 and the column in byte
            // 4; only a string value is written.
            Cell cell = options.Worksheet.Cells.CheckCell(BitConverter.ToUInt16(tokenBytes, tokenOffset + 2), ReadByteAt(4) & 255);
            if (cell != null)
            {
                object obj = cell.Value;
                if (obj is string text)
                {
                    builder.Append(text);
                    return;
                }
            }
        }
        // Any other subtype, null options, a missing cell or a non-string value falls back to this
        // fixed text.
        builder.Append(StringTable.Get(-301374369));
    }

    /// <summary>
    /// Length is checked first, and the same array and offset count as equal without a byte loop.
    /// Any other value of Binary kind is cast to ReferenceBase, so it must be one.
    /// </summary>
    public override bool SameBytesAs(FormulaValue2 other)
    {
        if (other.TokenKind() != ValueKind4.Binary)
        {
            return false;
        }
        ReferenceBase reference = (ReferenceBase)other;
        if (tokenLength != reference.tokenLength)
        {
            return false;
        }
        if (tokenBytes == reference.tokenBytes && tokenOffset == reference.tokenOffset)
        {
            return true;
        }
        for (int i = 0; i < tokenLength; i++)
        {
            if (ReadByteAt(i) != reference.ReadByteAt(i))
            {
                return false;
            }
        }
        return true;
    }
}
