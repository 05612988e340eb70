internal sealed class RecordLayout
{
    public int Id;
    public IFieldReference FirstField;
    public IFieldReference FourthField;
    public IFieldReference SecondField;
    public IFieldReference ThirdField;

    /// <summary>
    /// Reads an integer Id and then four field references from the reader, passing a fixed argument
    /// to bxsa before each read.
    /// </summary>
    public RecordLayout(IBinaryReader reader)
    {
        Id = reader.bxsa(203).__na7d929c83e567de61426dba2();
        FirstField = reader.bxsa(253).__nf63b50ad8eb518df332171ba();
        SecondField = reader.bxsa(57).__nf63b50ad8eb518df332171ba();
        // The calls run in the order written here, first through fourth, not in the order the
        // fields are declared.
        ThirdField = reader.bxsa(140).__nf63b50ad8eb518df332171ba();
        FourthField = reader.bxsa(211).__nf63b50ad8eb518df332171ba();
    }
}
