/*
 * Fills the inherited acej list with two entries taken from the string table.
 */
namespace Aspose.Cells
{
    internal class DefaultNameList : ResourceKeyList
    {
        public DefaultNameList()
        {
            acej.Add(StringTable.xjd(-301943582));
            acej.Add(StringTable.xjd(-300941495));
        }
    }
}
