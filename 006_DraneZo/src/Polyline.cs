/*
 * Models a path shape: scalar style values, a vertex list and a list of TextFormat segments, with
 * Accept for a visitor pass. The copy constructor copies the scalars and shares the other's point
 * list. It also records the other as source and increments its copyCount, while segments, fill and
 * Weight start fresh. GetSubpaths splits the segments into lines wherever a segment name contains
 * a marker string. ToString concatenates the segment texts. Dispose clears and drops both lists,
 * and its null check makes a second call return at once.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class Polyline : IVisitorSink, IDisposable
{
	private float thickness;

	private float opacity;

	private float rotation;

	private float offset;

	private float height;

	private float depth;

	private float radius;

	private List<TextFormat> segments = new List<TextFormat>();

	private List<Polyline.Vertex> points = new List<Polyline.Vertex>();

	/// <summary>
	/// Defaults to true; the copy constructor carries the value over.
	/// </summary>
	internal bool Closed = true;

	internal Polyline source;

	/// <summary>
	/// Number of copies made from this polyline; only the copy constructor increments it, and
	/// SetCopyCount can overwrite it.
	/// </summary>
	private int copyCount;

	private Alignment3 fill;

	private float angle;

	public float Weight;

	public Polyline()
	{
	}

	public Polyline(Polyline other)
	{
		this.thickness = other.thickness;
		this.SetAngle(other.GetAngle());
		this.opacity = other.opacity;
		this.rotation = other.rotation;
		this.offset = other.offset;
		this.height = other.GetHeight();
		this.depth = other.GetDepth();
		this.radius = other.radius;
		this.Closed = other.Closed;
		// The list is shared, not copied, so AddPoint on either polyline adds the vertex to both.
		this.points = other.points;
		this.source = other;
		other.copyCount++;
	}

	public List<Polyline.Vertex> GetPoints()
	{
		return this.points;
	}

	internal List<TextLine3> GetSubpaths()
	{
		List<TextLine3> result = new List<TextLine3>();
		TextLine3 line = new TextLine3();
		foreach (TextFormat segment in this.segments)
		{
			line.GetWords().Add(segment);
			// A segment holding the marker closes the current line and belongs to it. Example:
			// segments A, B (marker), C give the lines [A B] and [C].
			if (segment.GetName().Contains(StringDecoder2.GetString(1580706482)))
			{
				result.Add(line);
				line = new TextLine3();
			}
		}
		// Keeps a trailing line that has no marker; an empty segment list yields an empty result.
		if (line.GetWords().Count > 0)
		{
			result.Add(line);
		}
		return result;
	}

	public int GetCopyCount()
	{
		return this.copyCount;
	}

	public void SetCopyCount(int value)
	{
		this.copyCount = value;
	}

	public void AddPoint(float x, float y)
	{
		Polyline.Vertex vertex = new Polyline.Vertex(x, y);
		this.points.Add(vertex);
	}

	public float GetThickness()
	{
		return this.thickness;
	}

	public void SetThickness(float value)
	{
		this.thickness = value;
	}

	public float GetAngle()
	{
		return this.angle;
	}

	public void SetAngle(float value)
	{
		this.angle = value;
	}

	public float GetOpacity()
	{
		return this.opacity;
	}

	public void SetOpacity(float value)
	{
		this.opacity = value;
	}

	public float GetRotation()
	{
		return this.rotation;
	}

	public void SetRotation(float value)
	{
		this.rotation = value;
	}

	public float GetOffset()
	{
		return this.offset;
	}

	public void SetOffset(float value)
	{
		this.offset = value;
	}

	public float GetHeight()
	{
		return this.height;
	}

	public void SetHeight(float value)
	{
		this.height = value;
	}

	public float GetDepth()
	{
		return this.depth;
	}

	public void SetDepth(float value)
	{
		this.depth = value;
	}

	public float GetRadius()
	{
		return this.radius;
	}

	public void SetRadius(float value)
	{
		// Negative radii are clamped, so -2.5 is stored as 0.
		if (value < 0f)
		{
			this.radius = 0f;
			return;
		}
		this.radius = value;
	}

	public Alignment3 GetFill()
	{
		return this.fill;
	}

	public void SetFill(Alignment3 value)
	{
		this.fill = value;
	}

	public List<TextFormat> GetSegments()
	{
		return this.segments;
	}

	public void Accept(IElementVisitor3 visitor)
	{
		visitor.Visit(this);
	}

	public override string ToString()
	{
		StringBuilder builder = new StringBuilder();
		foreach (TextFormat segment in this.GetSegments())
		{
			builder.Append(segment.ToString());
		}
		return builder.ToString();
	}

	public void Dispose()
	{
		if (this.segments == null)
		{
			return;
		}
		// The point list may be shared with the source or with copies, so clearing it here also
		// empties their vertex lists.
		this.points.Clear();
		this.points = null;
		foreach (TextFormat segment in this.segments)
		{
			((IDisposable)segment).Dispose();
		}
		this.segments.Clear();
		this.segments = null;
	}

	/// <summary>
	/// A point whose coordinates are set only in the constructor; the anchor and handle have
	/// getters but no setters.
	/// </summary>
	internal sealed class Vertex
	{
		private float x;

		private float y;

		private PackedFlagsRecord3.Anchor anchor;

		private PackedFlagsRecord3.Handle handle;

		public Vertex(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float GetY()
		{
			return this.y;
		}

		public float GetX()
		{
			return this.x;
		}

		public PackedFlagsRecord3.Anchor GetAnchor()
		{
			return this.anchor;
		}

		public PackedFlagsRecord3.Handle GetHandle()
		{
			return this.handle;
		}
	}
}
