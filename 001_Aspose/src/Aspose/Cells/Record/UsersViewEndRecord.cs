/*
 * Fixed record with id 0x01AB and the two-byte body 01 00, set once at construction.
 */
namespace Aspose.Cells.Record
{
    /// <summary>
    /// 记录
    /// </summary>
    internal class UsersViewEndRecord : BIFFRecord
    {
        public UsersViewEndRecord()
        {
            this.Identifier = 0x01AB;
            this.Length = 0x02;
            this.data = new byte[] { 0x01, 0x00 };
        }
    }
}
