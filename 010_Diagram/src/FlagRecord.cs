/// <summary>
/// TextNodeBase fixed to arguments 1, a string-table label and 16588.
/// </summary>
internal sealed class FlagRecord : TextNodeBase
{
    #region Constructors and Destructor

    public FlagRecord()
        : base(1, StringTable.GetString2(-231447805), 16588)
    {
    }

    #endregion
}
