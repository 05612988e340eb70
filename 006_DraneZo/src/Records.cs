/*
 * Declares small data-holding classes with public or internal fields, abstract bases with a few
 * abstract members, and four delegate types; none holds logic, so fields are read and written
 * directly by the code that uses them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class RenderState : zww
{
    internal ufo Context;
    internal uint Start;
    internal uint End;
}

/// <summary>
/// Derives from SystemException and makes each subclass supply the object returned by GetPayload.
/// </summary>
internal abstract class ParseFailure : SystemException
{
    public abstract object GetPayload();
}

[ComVisible(true)]
[gqn(frr.Dom)]
internal abstract class NodeFilter
{
    public abstract bool Matches(yxz node);
    public abstract olg Transform(yxz node);
}

internal sealed class LexToken
{
    public string Text;
    public int Line;
    public char Delimiter;
    public int Column;
    public int Length;
    public string Label;
}

/// <summary>
/// All numeric fields are uint, so none can hold a negative value, and each reads 0 until set.
/// </summary>
internal sealed class ObjectEntry
{
    public string Key;
    public uint ObjectNumber;
    public uint Generation;
    public uint Offset;
}

/// <summary>
/// Holds two maps in opposite directions, wpz by string and string by wpz; readonly fixes each
/// dictionary reference, not the entries inside it.
/// </summary>
internal static class NameRegistry
{
    private static readonly IDictionary<string, wpz> ByName;
    private static readonly IDictionary<wpz, string> ByValue;
}

internal sealed class BlockTable
{
    internal byte[][] Blocks;
}

internal sealed class ChildNode : med
{
    internal med Parent;
}

internal sealed class TableRecord
{
    public int Width;
    public int Height;
    public long Offset;
    public int Count;
    public int[] Values;
}

internal sealed class BoundingBox
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Height;
}

internal sealed class BinaryPayload
{
    public byte[] Bytes;
}

internal sealed class LabeledPoint
{
    public PointF Point;
    public string Label;
}

/// <summary>
/// EmitByte takes an int rather than a byte, so each implementation decides how values outside 0 to
/// 255 are handled.
/// </summary>
internal abstract class ByteSink : Stream
{
    public abstract void EmitByte(int value);
}

/// <summary>
/// The struct constraint limits T to value types; the three Add overloads differ only in carrying
/// no tag, one key-value tag, or an array of them.
/// </summary>
internal abstract class Accumulator<T> : ulg where T : struct
{
    public abstract void Add(T value);
    public abstract void Add(T value, KeyValuePair<string, object> tag);
    public abstract void Add(T value, KeyValuePair<string, object>[] tags);
}

internal abstract class Evaluator
{
    public abstract object Evaluate(mwt expression, jch context);
}

internal static class CodeTables
{
    internal static readonly int[] Codes;
}

internal sealed class KeyValueSlot
{
    public object Key;
    public object Value;
    public int Index;
}

internal abstract class ContentOperator
{
    internal abstract void Apply(DraneZo.Operators.BDC op);
}

/// <summary>
/// The constraint TResult : TSource requires the result type to be TSource or derive from it, e.g.
/// ConvertDelegate&lt;C, object, string&gt; is allowed; note the parameters come as source then
/// context, the reverse of the type parameter order.
/// </summary>
internal delegate TResult ConvertDelegate<TContext, TSource, TResult>(TSource source, TContext context) where TResult : TSource;

internal delegate void ActionCallback();

internal delegate bool CharPredicate(string text, char c);

[ComVisible(true)]
[gqn(frr.Cssom)]
internal delegate void StateChangedHandler(object sender, sdu args);
