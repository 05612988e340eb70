/*
 * Token whose base values are fixed: 1, a table label and 0x40000027.
 */
namespace Aspose.Diagram
{
    internal sealed class FlagToken : LabeledIntToken
    {
        public FlagToken() : 
                base(1, StringTable.GetString2(-231448328), 0x40000027)
        {
        }
    }
}
