/*
 * A named string record that is either read from a byte array at an offset or built empty, and
 * reports record type 123.
 */
using System.Runtime.CompilerServices;
namespace Aspose.Diagram
{
	internal sealed class ByteBlock2 : NamedStringRecord
	{
		public ByteBlock2(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231433836), 1073742009)
		{
		}

		public ByteBlock2() : base(StringTable.GetString2(-231433836), 1073742009)
		{
		}

		[SpecialName]
		protected override byte GetRecordType()
		{
			return 123;
		}
	}
}
