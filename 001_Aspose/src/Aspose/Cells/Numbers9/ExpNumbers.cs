using Aspose.Cells.Xml;
using Aspose.Cells.Zip;

namespace Aspose.Cells.Numbers9
{
    /// <summary>
    /// 导出苹果numbers表格
    /// </summary>
    internal class ExpNumbers
    {
        
    }
}
