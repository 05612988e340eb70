/*
 * Module-level attribute, allowed once per module and not inherited, that carries one integer code
 * set at construction.
 */
using System;
namespace GalnoRas.Metadata.Internal
{
	[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
	[BuildMarker]
	internal sealed class BuildMarkerAttribute2 : Attribute
	{
		public readonly int Code;

		public BuildMarkerAttribute2(int code)
		{
			Code = code;
		}
	}
}
