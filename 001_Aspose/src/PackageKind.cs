/*
 * Exposes sixteen fixed GUIDs as static readonly fields, each parsed from a StringTable entry when
 * the class is first initialized. The static initializer sets them in declaration order, so a
 * single string that Guid cannot parse makes the whole type fail with TypeInitializationException
 * on first use. The instance constructor is empty; only the static fields carry data.
 */
using System;

internal sealed class PackageKind
{
    public PackageKind() { }

    /// <summary>
    /// Guid(string) accepts the hyphenated, braced, parenthesized or plain 32-digit forms and
    /// throws FormatException for anything else.
    /// </summary>
    internal static readonly Guid ItemGuid01 = new Guid(StringTable.GetString(-301401246));
    internal static readonly Guid ItemGuid02 = new Guid(StringTable.GetString(-301401921));
    internal static readonly Guid ItemGuid03 = new Guid(StringTable.GetString(-301401964));
    internal static readonly Guid ItemGuid04 = new Guid(StringTable.GetString(-301401887));
    internal static readonly Guid ItemGuid05 = new Guid(StringTable.GetString(-301402050));

    internal static readonly Guid ItemGuid06 = new Guid(StringTable.GetString(-301402101));
    internal static readonly Guid ItemGuid07 = new Guid(StringTable.GetString(-301402016));
    internal static readonly Guid ItemGuid08 = new Guid(StringTable.GetString(-301401667));
    internal static readonly Guid ItemGuid09 = new Guid(StringTable.GetString(-301401718));
    internal static readonly Guid ItemGuid10 = new Guid(StringTable.GetString(-301401625));
    internal static readonly Guid ItemGuid11 = new Guid(StringTable.GetString(-301401796));
    internal static readonly Guid ItemGuid12 = new Guid(StringTable.GetString(-301401847));
    internal static readonly Guid ItemGuid13 = new Guid(StringTable.GetString(-301401754));
    internal static readonly Guid ItemGuid14 = new Guid(StringTable.GetString(-301400397));
    internal static readonly Guid ItemGuid15 = new Guid(StringTable.GetString(-301400440));
    internal static readonly Guid ItemGuid16 = new Guid(StringTable.GetString(-301400347));
}
