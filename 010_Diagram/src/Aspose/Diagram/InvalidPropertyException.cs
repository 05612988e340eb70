/*
 * A LabeledIntToken fixed to the value 4, a string-table label and a constant code.
 */
namespace Aspose.Diagram
{
	internal sealed class InvalidPropertyException : LabeledIntToken
	{
		public InvalidPropertyException()
			: base(4, StringTable.GetString2(-231448360), 1073742020)
		{
		}
	}
}
