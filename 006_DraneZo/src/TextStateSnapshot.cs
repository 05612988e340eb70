/*
 * Value-type snapshot of seven floats, two integer counts and two Matrix values; assignment copies
 * every field.
 */
using DraneZo;

internal struct TextStateSnapshot
{
	internal float Value01;

	internal float Value02;

	internal float Value03;

	internal float Value04;

	internal int Count01;

	internal float Value05;

	internal Matrix Transform01;

	internal int Count02;

	internal float Value06;

	internal Matrix Transform02;

	internal float Value07;
}
