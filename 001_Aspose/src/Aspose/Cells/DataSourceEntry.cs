/*
 * Data holder that extends FileDescriptor with an OLE object's program id, second file name, link,
 * visibility, lock and update flags, raw bytes and drawing object; it adds no logic.
 */
namespace Aspose.Cells
{
    using Aspose.Cells.Drawing;

    internal sealed class DataSourceEntry : FileDescriptor
    {
        // Fields
        internal string ProgId;
        internal string FileName2;
        internal bool IsLinked;
        internal bool IsVisible3;
        internal bool IsLocked;
        internal bool IsAutoUpdate;
        internal byte[] Data;
        internal Aspose.Cells.Drawing.OleObject OleObject;

        // Methods
        internal DataSourceEntry(bool flag) : base(flag)
        {
        }
    }
}
