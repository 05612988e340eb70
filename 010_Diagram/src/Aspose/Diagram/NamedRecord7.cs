/*
 * String-table formatter read from bytes at an offset with a text resolver, whose overridden name
 * hook returns one fixed string-table entry.
 */
namespace Aspose.Diagram
{
	internal sealed class NamedRecord7 : StringTableFormatter
	{
		public NamedRecord7(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver)
		{
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected override string __nbffa2e5eea744556cece8ad5()
		{
			return StringTable.GetString2(-231396586);
		}
	}
}
