/*
 * Declares a data-free marker attribute that can be applied once to any kind of target and is
 * inherited.
 */
using System;

namespace Aspose.Cells
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	internal sealed class MetadataMarkerAttribute : Attribute
	{
		public MetadataMarkerAttribute()
		{
		}
	}
}
