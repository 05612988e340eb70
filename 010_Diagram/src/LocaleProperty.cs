/*
 * Fixes the LabeledIntToken constructor arguments; it declares nothing of its own.
 */
using Aspose.Diagram;

internal sealed class LocaleProperty : LabeledIntToken
{
    public LocaleProperty()
        : base(10, StringTable.GetString2(-231465248), 0x40000069)
    {
    }
}
