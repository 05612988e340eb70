/*
 * Wraps one object array, held as the same array reference passed to the constructor, together
 * with an UnCalculate flag that starts false.
 */
namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// 记录 C8字段值Node
    /// </summary>
    internal class C8Node
    {
        internal C8Node(object[] c8)
        {
            this.C8 = c8;
        }
        internal object[] C8;
        internal bool UnCalculate;
    }
}
