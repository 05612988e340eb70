/// <summary>
/// Record definition with type code 122.
/// </summary>
internal sealed class RecordDefinition : LabeledIntToken
{
    //Initializes a new instance of the record.
    public RecordDefinition() : base(0, StringTable.GetString2(-231422206), 0x400000AB)
    {
    }

    //Returns the record identifier.
    //
    //  The record identifier.
    [System.Runtime.CompilerServices.SpecialName]
    protected override byte TypeCode()
    {
        // This is the fixed type code that identifies this record.
        return 122;
    }
}
