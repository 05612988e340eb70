/*
 * Holds the data for one named text shape: caption, start and end points, weight, rotation, id,
 * items, category, offset and transform, plus a cached path and bounds. SetTransform and SetOffset
 * reset CachedPath to null and CachedBounds to empty after a change, while the name and
 * description setters leave them alone. The fields are reachable across the assembly, so writes
 * that bypass the setters do not reset the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using ni = Aspose.Cells.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class TextShape
{
	internal PointF StartPoint;
	internal PointF EndPoint;
	internal string Caption;
	private string name;
	internal PointF Offset;
	private string description;
	internal List<string> Items;
	internal string Category;
	internal float Weight;
	internal GraphicsPath CachedPath;
	internal RectangleF CachedBounds;
	internal float Rotation = 0f;
	internal int Id;
	internal Matrix Transform;
	[UsageTag]
	public TextShape(string name, IList items, string category, string caption, PointF startPoint, PointF endPoint, float weight, float rotation, int id, string description)
	{
		this.Offset = new PointF(0f, 0f);
		this.CachedPath = null;
		this.CachedBounds = default(RectangleF);
		this.name = name;
		this.Caption = caption;
		this.StartPoint = startPoint;
		this.EndPoint = endPoint;
		this.Weight = weight;
		this.Rotation = rotation;
		this.Id = id;
		this.description = description;
		// items must be a List<string> at run time: another IList type throws
		// InvalidCastException, and null makes the List constructor throw ArgumentNullException.
		// The copy keeps later changes to the caller's list out of Items.
		this.Items = new List<string>((List<string>)items);
		this.Category = category;
	}
	public TextShape(string name, float weight, string description)
	{
		this.Offset = new PointF(0f, 0f);
		this.CachedPath = null;
		this.CachedBounds = default(RectangleF);
		this.name = name;
		this.Caption = string.Empty;
		this.Items = new List<string>();
		this.Weight = weight;
		// Only a lowercase 0x prefix triggers parsing. For 0x1A, the remainder 1A parses as hex to
		// 26, while a bare 0x or a non-hex remainder throws FormatException; without the prefix,
		// Id stays 0.
		if (name.StartsWith("0x"))
		{
			this.Id = int.Parse(name.Replace("0x", string.Empty).Replace("0X", string.Empty), global::System.Globalization.NumberStyles.AllowHexSpecifier);
		}
		this.description = description;
	}
	public string GetName()
	{
		return this.name;
	}
	public ArrayList GetItems()
	{
		// Returns a copy, so callers cannot change Items through it.
		return new ArrayList(this.Items);
	}
	public string GetCategory()
	{
		return this.Category;
	}
	public int GetId()
	{
		return this.Id;
	}
	public Matrix GetTransform()
	{
		return this.Transform;
	}
	public void SetTransform(Matrix c)
	{
		this.Transform = c;
		this.CachedPath = null;
		this.CachedBounds = default(RectangleF);
	}
	public PointF GetOffset()
	{
		return this.Offset;
	}
	public void SetOffset(PointF c)
	{
		this.Offset.X = (float)c.X;
		this.Offset.Y = (float)c.Y;
		this.CachedPath = null;
		this.CachedBounds = default(RectangleF);
	}
	public string GetCaption()
	{
		return this.Caption;
	}
	public PointF GetStartPoint()
	{
		return this.StartPoint;
	}
	public PointF GetEndPoint()
	{
		return this.EndPoint;
	}
	public float GetWeight()
	{
		return this.Weight;
	}
	public float GetRotation()
	{
		return this.Rotation;
	}
	public string GetRawName()
	{
		return this.name;
	}
	public void SetName(string c)
	{
		this.name = c;
	}
	public string GetDescription()
	{
		return this.description;
	}
	public void SetDescription(string c)
	{
		this.description = c;
	}
}
