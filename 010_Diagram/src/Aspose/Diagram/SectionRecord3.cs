/*
 * Named string record tied to one string-table name and code 1073741965, read from bytes at an
 * offset or built without data.
 */
namespace Aspose.Diagram
{
	internal sealed class SectionRecord3 : NamedStringRecord
	{
		public SectionRecord3(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231465123), 1073741965)
		{
		}

		public SectionRecord3() : base(StringTable.GetString2(-231465123), 1073741965)
		{
		}
	}
}
