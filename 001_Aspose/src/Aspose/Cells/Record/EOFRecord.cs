/*
 * A record with identifier 10 and zero length, carrying no body.
 */
namespace Aspose.Cells.Record
{
	internal class EOFRecord : BIFFRecord
	{
		internal EOFRecord()
		{
			this.Identifier = 10;
			this.Length = 0;
		}
	}
}
