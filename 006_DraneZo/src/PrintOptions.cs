/*
 * Carries print settings as plain public fields: copies, title, description, size, paper,
 * orientation, quality, resolution, color, duplex, scale, page range, priority, timeout, collate
 * and flags. Every numeric field is an int that starts at 0 and both strings start null, so a new
 * instance asks for zero copies until Copies is set.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal sealed class PrintOptions
{
#pragma warning disable
    public int Copies;

    public string Title;

    public string Description;

    public int Width;

    public int Height;

    public int PaperSize;

    public int Orientation;

    public int Quality;

    public int Resolution;

    public int ColorMode;

    public int Duplex;

    public int Scale;

    public int PageStart;

    public int PageEnd;

    public int Priority;

    public int Timeout;

    public int Collate;

    public int Flags;
#pragma warning restore
}
