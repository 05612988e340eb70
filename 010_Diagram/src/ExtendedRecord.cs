/// <summary>
/// LabeledIntToken fixed to arguments 2, a string-table label and 0x400000e1.
/// </summary>
internal sealed class ExtendedRecord : LabeledIntToken
{
    #region Constructors and Destructor

    public ExtendedRecord()
        : base(2, StringTable.GetString2(-231465684), 0x400000e1)
    {
    }

    #endregion
}
