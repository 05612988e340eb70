/*
 * Token type whose only code passes fixed values to LabeledIntToken's constructor.
 */
#pragma warning disable 0169, 1591

using Aspose.Diagram;

internal sealed class RecordTypeTwo2 : LabeledIntToken
{
    public RecordTypeTwo2() 
        : base(2, StringTable.GetString2(-231454651), 1073741948)
    {
    }
}
