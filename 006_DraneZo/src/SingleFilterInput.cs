/*
 * Treats its segment list as a single entry: every index or position resolves to the first
 * segment, reported at index 1, and the scaled width is unbounded.
 */
using System;
using System.Security.Permissions;
using System.Diagnostics.Contracts;

internal sealed class SingleFilterInput : SegmentScorerBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsSingleInput()
	{
		return true;
	}

	public override IPageList GetGlyph(int index)
	{
		return this.GetSegments () [0];
	}

	public override Tuple<int, IPageList> FindGlyph(float position)
	{
		return new Tuple<int, IPageList>(1, this.GetSegments()[0]);
	}

	public override float GetScaledWidth(float position)
	{
		return float.PositiveInfinity;
	}
}
