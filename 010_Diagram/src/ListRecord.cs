/// <summary>
/// TextNodeBase fixed to arguments 2, a string-table label and 16606.
/// </summary>
internal sealed class ListRecord : TextNodeBase
{
    #region Constructors and Destructor

    public ListRecord()
        : base(2, StringTable.GetString2(-231465509), 16606)
    {
    }

    #endregion
}
