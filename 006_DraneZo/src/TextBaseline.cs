/*
 * Text baseline positions with implicit values 0 to 6; NormalVertical is 0.
 */
using DraneZo;
using System;


#pragma warning disable CS1591

internal enum TextBaseline
{
	NormalVertical,
	Top,
	Cap,
	Half,
	Base,
	Bottom,
	ContinuousVertical
}

#pragma warning restore CS1591
