/// <summary>
/// Picture record whose name is read from the string table.
/// </summary>
internal sealed class PictureRecord : StringTableFormatter
{
    //Supports initialization by data buffer and starting position.
    //
    //  The buffer of bytes from which to initialize the record.
    //  The position within the buffer at which to begin initialization.
    //  The resolver in use.
    public PictureRecord(byte[] data, int position, ShapeTextResolver resolver) : base(data, position, resolver)
    {
    }

    //Returns the name of the record.
    //
    //  The name of the record.
    [System.Runtime.CompilerServices.SpecialName]
    protected override string GetRecordName()
    {
        // This fixed name is what identifies the record type.
        return StringTable.GetString2(-231279109);
    }
}
