/*
 * Mutable record whose public fields hold layout data: id, name, label, position, size, spacing
 * values, rank, weight, flags, mode and order.
 */
using System;
using System.Web;

internal sealed class LayoutRecord
{
	public int Id;
	public string Name;
	public string Label;
	public int Width;
	public int Height;
	public int X;
	public int Y;
	public int Depth;
	public int Stride;
	public int Offset;
	public int Padding;
	public int Margin;
	public int Spacing;
	public int Rank;
	public int Weight;
	public int Flags;
	public int Mode;
	public int Order;
}
