/*
 * Passes fixed constructor arguments to LabeledIntToken and adds no members.
 */
using Aspose.Diagram;

internal sealed class CodePageProperty : LabeledIntToken
{
    public CodePageProperty()
        : base(1, StringTable.GetString2(-231422147), 0x40000024)
    {
    }
}
