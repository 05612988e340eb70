/*
 * A formatted value built either from bytes at an offset or from three integers and a string
 * collection, in both cases with a ShapeTextResolver. Its format template comes from StringTable.
 */
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
namespace Aspose.Diagram
{
	internal sealed class StringListEntry : FormattedValueBase
	{
		public StringListEntry(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver)
		{
		}

		public StringListEntry(int first, int second, int third, ShapeTextResolver resolver, StringCollection values) : base(first, second, third, resolver, values)
		{
		}

		[SpecialName]
		protected override string FormatTemplate()
		{
			return StringTable.GetString2(-231279109);
		}
	}
}
