/*
 * A LabeledIntToken fixed to value 2, a table label and code 1073741842.
 */
namespace Aspose.Diagram;

internal sealed class DefaultFormatInfo : LabeledIntToken
{
    public DefaultFormatInfo()
        : base(2, StringTable.GetString2(-231418762), 1073741842)
    {
    }
}
