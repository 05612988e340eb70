using System;
using System.Collections.Generic;

/// <summary>
/// Fixed apart from the region list, which GetRegions returns as the live list for callers to fill.
/// </summary>
internal sealed class DiffResult
{
	private readonly int begin;
	private readonly bool isRepeated;
	private readonly DraneZo.Comparison.Diff.DiffOperation operation;
	private readonly List<DraneZo.Rectangle> bounds;
	internal DiffResult(int begin,DraneZo.Comparison.Diff.DiffOperation operation, bool isRepeated)
	{
		this.isRepeated = isRepeated;
		this.begin = begin;
		this.operation = operation;
		bounds = new List<DraneZo.Rectangle>();
	}
	/// <summary>
	/// Same as passing false for isRepeated.
	/// </summary>
	internal DiffResult(int begin, DraneZo.Comparison.Diff.DiffOperation operation)
	{
		isRepeated = (false);
		this.begin = begin;
		this.operation = operation;
		bounds = new List<DraneZo.Rectangle>();
	}
	internal int GetDiffId()
	{
		return begin;
	}
	internal bool IsMarked()
	{
		return isRepeated;
	}
	internal DraneZo.Comparison.Diff.DiffOperation GetOperation()
	{
		return operation;
	}
	internal List<DraneZo.Rectangle> GetRegions()
	{
		return bounds;
	}
}
