/// <summary>
/// LabeledRecord with a fixed string-table label and code 16513, created empty or read from a
/// buffer position.
/// </summary>
internal sealed class BinaryRecord4 : LabeledRecord
{
    #region Constructors and Destructor

    public BinaryRecord4(byte[] buf, int pos)
        : base(buf, pos, StringTable.GetString2(-231448246), 16513)
    {
    }

    public BinaryRecord4()
        : base(StringTable.GetString2(-231448246), 16513)
    {
    }

    #endregion
}
