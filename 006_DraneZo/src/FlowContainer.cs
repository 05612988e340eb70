using System;
using System.Collections.Generic;
using System.Drawing;
/// <summary>
/// Holds the child sinks, the positioned segments and the box edges of a laid-out flow.
/// </summary>
/// <remarks>
/// The container does not encapsulate the returned collections, allowing external
/// code to modify them directly.
/// </remarks>
/// <seealso cref="IVisitorSink"/>
internal sealed class FlowContainer : IVisitorSink, IDisposable
{
	private float width;

	private float height;

	private float top;

	private float left;

	private float right;

	private float bottom;

	private List<IVisitorSink> children = new List<IVisitorSink>();

	private List<Segment> segments = new List<Segment>();

	/// <summary>
	/// Retrieves the list of segments stored in this instance.
	/// </summary>
	/// <returns>A <see cref="List{T}"/> containing the segments associated with this instance.</returns>
	/// <remarks>
	/// This method returns the internal list of <see cref="Segment"/> objects directly.
	/// Modifications to the returned list will affect the internal state of this instance.
	/// </remarks>
	internal List<Segment> GetSegments()
	{
		return this.segments;
	}
	
	/// <summary>
	/// Retrieves the child sinks held by this container.
	/// </summary>
	/// <returns>The internal list of child sinks.</returns>
	public List<IVisitorSink> GetChildren()
	{
		return this.children;
	}

	/// <summary>
	/// Gets the width.
	/// </summary>
	/// <returns>The stored width.</returns>
	public float GetWidth()
	{
		return this.width;
	}
	
	/// <summary>
	/// Sets the width.
	/// </summary>
	/// <param name="value">The width to store.</param>
	public void SetWidth(float value)
	{
		this.width = value;
	}

	/// <summary>
	/// Gets the height.
	/// </summary>
	/// <returns>The stored height.</returns>
	public float GetHeight()
	{
		return this.height;
	}
	
	/// <summary>
	/// Sets the height.
	/// </summary>
	/// <param name="value">The height to store.</param>
	public void SetHeight(float value)
	{
		this.height = value;
	}

	/// <summary>
	/// Gets the top edge.
	/// </summary>
	/// <returns>The stored top edge.</returns>
	public float GetTop()
	{
		return this.top;
	}
	
	/// <summary>
	/// Sets the top edge.
	/// </summary>
	/// <param name="value">The top edge to store.</param>
	public void SetTop(float value)
	{
		this.top = value;
	}

	/// <summary>
	/// Gets the left edge.
	/// </summary>
	/// <returns>The stored left edge.</returns>
	public float GetLeft()
	{
		return this.left;
	}
	
	/// <summary>
	/// Sets the left edge.
	/// </summary>
	/// <param name="value">The left edge to store.</param>
	public void SetLeft(float value)
	{
		this.left = value;
	}

	/// <summary>
	/// Gets the right edge.
	/// </summary>
	/// <returns>The stored right edge.</returns>
	public float GetRight()
	{
		return this.right;
	}
	
	/// <summary>
	/// Sets the right edge.
	/// </summary>
	/// <param name="value">The right edge to store.</param>
	public void SetRight(float value)
	{
		this.right = value;
	}

	/// <summary>
	/// Gets the bottom edge.
	/// </summary>
	/// <returns>The stored bottom edge.</returns>
	public float GetBottom()
	{
		return this.bottom;
	}
	
	/// <summary>
	/// Sets the bottom edge.
	/// </summary>
	/// <param name="value">The bottom edge to store.</param>
	public void SetBottom(float value)
	{
		this.bottom = value;
	}
	
	/// <summary>
	/// Passes this container to the specified visitor.
	/// </summary>
	/// <param name="visitor">The visitor that receives this instance.</param>
	public void Accept(IElementVisitor3 visitor)
	{
		visitor.Visit(this);
	}

	/// <summary>
	/// Disposes of all child sinks and releases the internal collections.
	/// </summary>
	/// <remarks>
	/// This method is safe to call multiple times. If resources have already been released,
	/// the method performs no operation.
	/// </remarks>
	public void Dispose()
	{
		// Reason: Guard clause skips re-disposing if the collection is already null.
		if (this.children == null)
		{
			return;
		}

		foreach (IVisitorSink disposableItem in this.children)
		{
			disposableItem.Dispose();
		}
		
		this.children.Clear();
		this.children = null;
		this.segments.Clear();
		this.segments = null;
	}
	
	/// <summary>
	/// A text index together with the bounds it occupies.
	/// </summary>
	internal sealed class Segment
	{
		private int index;
		
		private RectangleF bounds;

		/// <summary>
		/// Initializes a new instance of the <see cref="Segment"/> class with the specified text index and bounding rectangle.
		/// </summary>
		/// <param name="index">The starting index of the text represented by this segment.</param>
		/// <param name="bounds">The <see cref="RectangleF"/> structure that specifies the bounds of the segment.</param>
		internal Segment(int index, RectangleF bounds)
		{
			this.index = index;
			this.bounds = bounds;
		}
		
		/// <summary>
		/// Gets the starting index of the text associated with this segment.
		/// </summary>
		/// <returns>The starting index of the text associated with this segment.</returns>
		internal int Index()
		{
			return this.index;
		}
		
		/// <summary>
		/// Gets the rectangle that specifies the bounds of this segment.
		/// </summary>
		/// <returns>A <see cref="RectangleF"/> structure that specifies the bounds of this segment.</returns>
		internal RectangleF Bounds()
		{
			return this.bounds;
		}
	}
}
