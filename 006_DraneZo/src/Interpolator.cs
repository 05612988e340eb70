/*
 * Abstract interpolator that computes a value between two doubles and applies itself to a Track at
 * an index and a time.
 */
using DraneZo;
using DraneZo.Drawing;
using System.Linq;


#pragma warning disable 1591

internal abstract class Interpolator
{
	public abstract double Interpolate(double from, double to);
	public abstract void Apply(Track track, int index, double time);
}

#pragma warning restore 1591
