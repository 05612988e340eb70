/*
 * Data-free marker attribute, usable once on any target, inherited.
 */
using System;

[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
internal sealed class InheritableMarkerAttribute : Attribute
{
	public InheritableMarkerAttribute()
	{
	}
}
