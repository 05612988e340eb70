/*
 * Named string record fixed to one string-table name and code 1073741832, read from bytes at an
 * offset or built without data.
 */
namespace Aspose.Diagram
{
	internal sealed class ListRecord2 : NamedStringRecord
	{
		public ListRecord2(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448419), 1073741832)
		{
		}

		public ListRecord2() : base(StringTable.GetString2(-231448419), 1073741832)
		{
		}
	}
}
