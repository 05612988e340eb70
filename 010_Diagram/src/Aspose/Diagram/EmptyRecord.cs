/*
 * Defines a text-node record built with 0 and code 16559, whose GetOpacity override returns 122.
 */
namespace Aspose.Diagram
{
	internal sealed class EmptyRecord : TextNodeBase
	{
		[System.Runtime.CompilerServices.SpecialName]
		protected override byte GetOpacity()
		{
			return 122;
		}
		public EmptyRecord() : base(0, "Please_set_a_Cell_instance_for_all_Row_instances", 16559)
		{
		}
	}
}
