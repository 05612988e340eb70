/*
 * Extension helpers that choose an enum value from a bool and test flag bits on several Session2
 * and ContentWriter4 enums with a bitwise AND on each concrete enum type.
 */
using System;
using System.Runtime.CompilerServices;

internal static class FlagExtensions
{
    /// <summary>
    /// Returns expectedValue when condition is true, otherwise the first entry of Enum.GetValues,
    /// which sorts constants by underlying value compared unsigned, so it is the smallest rather
    /// than necessarily zero. The lookup runs on every call, and an enum with no constants makes
    /// GetValue(0) throw.
    /// </summary>
    public static TEnum ValueOrFirst<TEnum>(this bool condition, TEnum expectedValue)
        where TEnum : struct, IConvertible
    {
        TEnum defaultValue = (TEnum)Enum.GetValues(typeof(TEnum)).GetValue(0);
        return !condition ? defaultValue : expectedValue;
    }
    /// <summary>
    /// Returns targetValueTrue if condition is true; targetValueFalse if condition is false.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static TEnum Choose<TEnum>(this bool condition, TEnum targetValueTrue, TEnum targetValueFalse)
        where TEnum : struct
    {
        if (!condition)
            return targetValueFalse;
        return targetValueTrue;
    }

    /// <summary>
    /// Each overload is true only when every bit of flag is set in value: 0b0101 with flag 0b0100
    /// gives true, with 0b0110 false, and a zero flag always gives true.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag(this Session2.StyleFlags value,
        Session2.StyleFlags flag)
        => (value & flag) == flag;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag(this Session2.AccessFlags value,
        Session2.AccessFlags flag)
        => (value & flag) == flag;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag(this Session2.ScopeFlags value,
        Session2.ScopeFlags flag)
        => (value & flag) == flag;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag(this ContentWriter4.OptionFlags value,
        ContentWriter4.OptionFlags flag)
        => (value & flag) == flag;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag(this ContentWriter4.LineBreakMode value,
        ContentWriter4.LineBreakMode flag)
        => (value & flag) == flag;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag(this ContentWriter4.TokenKind value,
        ContentWriter4.TokenKind flag)
        => (value & flag) == flag;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag(this ContentWriter4.ModeFlags value,
        ContentWriter4.ModeFlags flag)
        => (value & flag) == flag;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasFlag(this ContentWriter4.LevelFlags value,
        ContentWriter4.LevelFlags flag)
        => (value & flag) == flag;
}
