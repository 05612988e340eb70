/*
 * A marker attribute for fields, allowed once per field and inherited, that carries no data beyond
 * its presence.
 */
using System;
namespace Aspose.Cells
{
	[AttributeUsageAttribute(AttributeTargets.Field,AllowMultiple=false, Inherited=true)]
	internal sealed class FieldFlagAttribute : Attribute
	{
		public FieldFlagAttribute()
		{
		}
	}
}
