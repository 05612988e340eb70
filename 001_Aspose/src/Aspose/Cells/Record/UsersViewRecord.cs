/*
 * Uses the same id as UserBViewRecord, but SetSharingOption fills it from a fixed byte table
 * instead of a view object.
 */
namespace Aspose.Cells.Record
{
    /// <summary>
    /// 记录
    /// </summary>
    internal class UsersViewRecord : BIFFRecord
    {

        /// <summary>
        /// 初始化新实例
        /// </summary>
        internal UsersViewRecord()
        {
            this.Identifier = 0x01A9;
        }

        /// <summary>
        /// 设置共享选项
        /// </summary>
        internal void SetSharingOption()
        {
            // Length 87 must match the element count of the table assigned below; editing one
            // requires editing the other.
            this.Length = 87;
            this.data = new byte[]{
                                      20, 128, 6, 0xff, 1, 0, 0, 0, 0x52, 0x1a, 0xfb, 0x83, 0x75, 0, 0xae, 70,
                                      0x8e, 0xa2, 0x24, 0x6c, 0x5e, 6, 0x38, 0x6c, 0, 0, 0, 0, 0, 0, 0, 0,
                                      0xfc, 3, 0, 0, 0x59, 2, 0, 0, 0x58, 2, 0xfb, 12, 0x3f, 0x3f, 1, 0,
                                      0, 0, 0x11, 0, 1, 0x4a, 0, 0x61, 0, 0x6d, 0, 0x69, 0, 0x65, 0, 0x20, 0,
                                      0x52, 0, 0x6f, 0, 0x77, 0, 0x65, 0, 0x20, 0, 0x2d, 0, 0x20, 0, 0x2a, 0x4e,
                                      0xba, 0x4e, 0xc6, 0x89, 0x62, 0x97};
        }
    }
}
