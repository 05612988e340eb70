/*
 * Accumulates path-construction operators into a current path. On a clip operator it records that
 * path, with the current matrix and its fill rule, as a clip segment. For the sequence re, W, n,
 * the rectangle is collected, W commits it with evenOdd false, and n starts a fresh path. Any
 * other operator ends the current path, so a fresh path is started.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal sealed class ClippingState : ICloneable
{
	internal ClippingState()
	{
		this.segments = new List<ClipPath>();
		this.currentPath = new ContentStreamBuilder();
	}

	public List<ClipPath> GetSegments()
	{
		return this.segments;
	}

	public bool HasSegments()
	{
		return this.segments.Count != 0;
	}

	public void ProcessOperator(Operator op, Matrix matrix)
	{
		if (op is Operators.Clip)
		{
			this.CommitClip(false, matrix);
			return;
		}
		if (op is Operators.EOClip)
		{
			this.CommitClip(true, matrix);
			return;
		}
		if (op is Operators.MoveTo || op is Operators.LineTo || op is Operators.CurveTo || op is Operators.CurveTo1 || op is Operators.CurveTo2 || op is Operators.Re || op is Operators.ClosePath)
		{
			this.currentPath.AddOperator(op);
			return;
		}
		if (op is Operators.EndPath)
		{
			// An empty path is kept as is; otherwise a new builder replaces it, so a path already
			// held by a committed segment is left alone.
			if (this.currentPath.GetOperators().Count != 0)
			{
				this.currentPath = new ContentStreamBuilder();
			}
			return;
		}
		if (this.currentPath.GetOperators().Count != 0)
		{
			this.currentPath = new ContentStreamBuilder();
		}
	}

	private void CommitClip(bool evenOdd, Matrix matrix)
	{
		if (this.currentPath.GetOperators().Count == 0)
		{
			return;
		}
		this.currentPath.SetMatrix(matrix);
		this.segments.Add(new ClipPath(this.currentPath, evenOdd));
		this.currentPath = new ContentStreamBuilder();
	}

	public object Clone()
	{
		// MemberwiseClone alone would share the list and the builder, so both are replaced with
		// cloned copies.
		ClippingState clone = (ClippingState)base.MemberwiseClone();
		List<ClipPath> list = new List<ClipPath>();
		foreach (ClipPath segment in this.GetSegments())
		{
			list.Add((ClipPath)segment.Clone());
		}
		clone.currentPath = this.currentPath.Clone();
		clone.segments = list;
		return clone;
	}

	private List<ClipPath> segments;

	private ContentStreamBuilder currentPath;
}
