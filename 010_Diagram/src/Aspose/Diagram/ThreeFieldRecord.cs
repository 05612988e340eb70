/*
 * Defines a labeled integer token built with 3 and code 1073741988, whose TypeCode override
 * returns 122.
 */
namespace Aspose.Diagram
{
	internal sealed class ThreeFieldRecord : LabeledIntToken
	{
		[System.Runtime.CompilerServices.SpecialName]
		protected override byte TypeCode()
		{
			return 122;
		}
		public ThreeFieldRecord() : base(3, "Please_set_a_Metaheader_instance_for_all_DiagramContent_instances.", 1073741988)
		{
		}
	}
}
