/// <summary>
/// TextNodeBase fixed to arguments 1, a string-table label and 16473.
/// </summary>
internal sealed class SimpleRecord : TextNodeBase
{
    #region Constructors and Destructor

    public SimpleRecord()
        : base(1, StringTable.GetString2(-231418776), 16473)
    {
    }

    #endregion
}
