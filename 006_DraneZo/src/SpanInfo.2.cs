/*
 * Mutable record of a text span: text, font name, character range, line and column, and int layout
 * metrics.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal sealed class SpanInfo
{
public int Index;
public string Text;
public string FontName;
public int Start;
public int Length;
public int Line;
public int Column;
public int X;
public int Y;
public int Width;
public int Height;
public int Ascent;
public int Descent;
public int Baseline;
public int FirstChar;
public int LastChar;
public int Flags;
public int Level;
}
