/*
 * Holds one raw string value together with the value type that says how to read it.
 */
namespace Aspose.Cells.RichDatas
{
    internal class RichSimpleData
    {
        internal RichValueValueType ValueType;
        internal string ReadValue;

        internal RichSimpleData(RichValueValueType ValueType, string ReadValue)
        {
            this.ValueType = ValueType;
            this.ReadValue = ReadValue;
        }
    }
}
